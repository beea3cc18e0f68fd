/*
 * Transition style; None is 0 and so the default, the other is Slide.
 */
using UnityEngine;
using FileManager;
using ProtocolBuffers;
using SLua;

public enum TransitionStyle {
	None,
	Slide,

}
