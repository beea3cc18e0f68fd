// Stand-in for NGUI's UIEventTrigger: lists of delegates run when the object is hovered, pressed,
// released or clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onHoverOver = new List<EventDelegate>();
    public List<EventDelegate> onHoverOut = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnHover(bool isOver)
    {
        EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
    }

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
