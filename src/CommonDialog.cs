using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The message dialog: Open shows one button (answer 0), Open2 shows up to three (0 yes, 1 no,
/// 2 other); the close buttons answer 1. The callback gets the answer when a button is clicked.
/// Made with its own widgets when no scene holds one.
/// </summary>
public class CommonDialog : MonoAutoSingleton<CommonDialog>
{
    public UILabel TitleLabel;
    public UILabel MessageLabel;
    public GameObject OkButton;
    public UILabel OkLabel;
    public GameObject Ok2Button;
    public UILabel Ok2Label;
    public GameObject Cancel2Button;
    public UILabel Cancel2Label;
    public GameObject Other2Button;
    public UILabel Other2Label;
    public UIButton CloseButton;
    public UIButton CloseButtonEx;
    /// <summary>
    /// Destroys the dialog once answered.
    /// </summary>
    public bool autoDestroy;
    /// <summary>
    /// True while YieldOpen waits for the answer.
    /// </summary>
    public bool yielding;

    private Action<int> callback;

    public static CommonDialog GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        // A dialog whose OK button already answers was built with its parts; otherwise it makes them.
        if (OkButton != null && OkButton.GetComponent<UIButton>().onClick.Count > 0)
        {
            // Parts set beforehand (a prefab's) are kept; their buttons answer as the made ones do.
            EventDelegate.Set(OkButton.GetComponent<UIButton>().onClick, OnOkPushed);
            EventDelegate.Set(Ok2Button.GetComponent<UIButton>().onClick, OnOkPushed);
            EventDelegate.Set(Cancel2Button.GetComponent<UIButton>().onClick, OnCancelPushed);
            EventDelegate.Set(Other2Button.GetComponent<UIButton>().onClick, OnOtherPushed);
            return;
        }
        TitleLabel = makeLabel(gameObject, "Label(Title)");
        MessageLabel = makeLabel(gameObject, "Label(Message)");
        OkButton = makeButton("Button(Ok)", OnOkPushed, out OkLabel);
        Ok2Button = makeButton("Button(Ok2)", OnOkPushed, out Ok2Label);
        Cancel2Button = makeButton("Button(Cancel2)", OnCancelPushed, out Cancel2Label);
        Other2Button = makeButton("Button(Other2)", OnOtherPushed, out Other2Label);
        UILabel unused;
        CloseButton = makeButton("Button(Close)", OnClosePushed, out unused).GetComponent<UIButton>();
        CloseButtonEx = makeButton("Button(CloseEx)", OnCloseExPushed, out unused).GetComponent<UIButton>();
        gameObject.SetActive(false);
    }

    private static UILabel makeLabel(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<UILabel>();
    }

    private GameObject makeButton(string name, EventDelegate.Callback onClick, out UILabel label)
    {
        var go = new GameObject(name);
        go.transform.parent = transform;
        EventDelegate.Set(go.AddComponent<UIButton>().onClick, onClick);
        label = makeLabel(go, "Label");
        return go;
    }

    public void Open(string title, string message, Action<int> callback = null, string key1 = null)
    {
        TitleLabel.text = title;
        MessageLabel.text = message;
        if (key1 != null)
        {
            OkLabel.text = key1;
        }
        show(true, null, null, null);
        Open(callback);
    }

    /// <summary>
    /// Shows the dialog as it is set up now and answers to callback.
    /// </summary>
    public void Open(Action<int> callback)
    {
        this.callback = callback;
        gameObject.SetActive(true);
    }

    public void Open2(string title, string message, Action<int> callback, string key1 = null, string key2 = null, string key3 = null)
    {
        TitleLabel.text = title;
        MessageLabel.text = message;
        show(false, key1, key2, key3);
        Open(callback);
    }

    /// <summary>
    /// Opens a one-button dialog; the returned instruction waits until it is answered.
    /// </summary>
    public YieldInstruction YieldOpen(string title, string message, string okLabel)
    {
        yielding = true;
        Open(title, message, n => yielding = false, okLabel);
        return StartCoroutine(waitAnswer());
    }

    private IEnumerator waitAnswer()
    {
        while (yielding)
        {
            yield return null;
        }
    }

    private void show(bool single, string okLabel, string cancelLabel, string otherLabel)
    {
        OkButton.SetActive(single);
        Ok2Button.SetActive(!single);
        Cancel2Button.SetActive(!single);
        Other2Button.SetActive(!single && otherLabel != null);
        if (okLabel != null) Ok2Label.text = okLabel;
        if (cancelLabel != null) Cancel2Label.text = cancelLabel;
        if (otherLabel != null) Other2Label.text = otherLabel;
    }

    public void OnOkPushed()
    {
        answer(0);
    }

    public void OnCancelPushed()
    {
        answer(1);
    }

    public void OnOtherPushed()
    {
        answer(2);
    }

    public void OnClosePushed()
    {
        answer(1);
    }

    public void OnCloseExPushed()
    {
        answer(1);
    }

    /// <summary>
    /// Hides the dialog without answering.
    /// </summary>
    public void Close()
    {
        callback = null;
        gameObject.SetActive(false);
    }

    private void answer(int n)
    {
        var answered = callback;
        Close();
        if (answered != null)
        {
            answered(n);
        }
        if (autoDestroy)
        {
            Destroy(gameObject);
        }
    }
}
