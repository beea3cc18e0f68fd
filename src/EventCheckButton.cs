/*
 * Holds inspector references to an event code, end label and button.
 */
using UnityEngine;
using RenriRia.CS;
using RenriRia;

public class EventCheckButton : MonoBehaviour {
	public string	event_code;
	public UILabel	labelEventEnd;
	public UIButton	buttonEvent;
}
