// Stand-in for NGUI's UIToggle: an on/off value flipped by clicks; toggles of one group (not 0) are
// radio buttons. Each change calls onChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    [SerializeField] bool mIsActive;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0)
        {
            if (state)
            {
                // Turning one on turns the others of its group off first.
                foreach (UIToggle other in list.ToArray())
                    if (other != this && other.group == group && other.mIsActive) other.Change(false);
            }
            else if (!list.Exists(t => t != this && t.group == group && t.mIsActive))
            {
                // The only one on in its group stays on.
                return;
            }
        }
        Change(state);
    }

    void Change(bool state)
    {
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = previous;
        }
    }
}
