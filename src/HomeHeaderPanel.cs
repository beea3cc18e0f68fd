/*
 * Hooks the option button's click to HomeManager's option screen at startup.
 */
using UnityEngine;

public class HomeHeaderPanel : MonoBehaviour
{
	public UIButton OptionButtion;

	void Start ()
	{
		OptionButtion.onClick.Add(new EventDelegate(MonoSingleton<HomeManager>.instance.OpenOption));
    }
}
