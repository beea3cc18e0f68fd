/*
 * Minimal fang tile that stores its fang and, on click, raises ButtonClicked with whether the
 * right mouse button is held.
 */
using System;
using UnityEngine;

public class MonsterButtonSimple : MonoBehaviour
{
    public MonsterFang Fang = null;
    private UIButton myButton;
    public event Action<bool> ButtonClicked;
    private bool isRightClick = false;

    void Start()
    {
        myButton = this.gameObject.GetComponent<UIButton>();
    }

    void Update()
    {
        if (Fang == null)
        {
            return;
        }
        // Right-button state is tracked only while a fang is set, from press until release.
        if (Input.GetMouseButtonDown(1))
        {
            isRightClick = true;
        }
        if (Input.GetMouseButtonUp(1))
        {
            isRightClick = false;
        }
    }

    public void SetMonster(MonsterFang fang)
    {
        this.Fang = fang;
    }

    /// <summary>
    /// Subscribers get true when the click comes while the right button is down.
    /// </summary>
    void OnClick()
    {
        if (null != ButtonClicked)
            ButtonClicked(isRightClick);
    }
}
