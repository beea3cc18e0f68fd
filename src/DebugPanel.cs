using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer's menu: a titled list of buttons, each running its action when clicked.
/// Buttons whose label was picked lately under the same title come first.
/// </summary>
public class DebugPanel : MonoBehaviour
{
    /// <summary>
    /// This is static and keyed by title text. The history outlives each panel and is shared by
    /// every panel with the same title.
    /// </summary>
    private static Dictionary<string, List<string>> histories = new Dictionary<string, List<string>>();

    public UILabel TitleLabel;
    public Action OnClose;
    /// <summary>
    /// How many picks of this title are remembered.
    /// </summary>
    public int HistoryCount;

    public static DebugPanel Create(string title, GameObject parent)
    {
        var go = new GameObject("DebugPanel:" + title);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        var panel = go.AddComponent<DebugPanel>();
        var titleObject = new GameObject("Label(Title)");
        titleObject.transform.parent = go.transform;
        panel.TitleLabel = titleObject.AddComponent<UILabel>();
        panel.TitleLabel.text = title;
        return panel;
    }

    private List<string> history
    {
        get
        {
            List<string> picked;
            // The key is the title text at call time, so changing TitleLabel.text switches to
            // another history.
            if (!histories.TryGetValue(TitleLabel.text, out picked))
            {
                picked = new List<string>();
                histories[TitleLabel.text] = picked;
            }
            return picked;
        }
    }

    public void AddButton(string label, Action action)
    {
        var go = new GameObject("Button:" + label);
        go.transform.parent = transform;
        var labelObject = new GameObject("Label");
        labelObject.transform.parent = go.transform;
        labelObject.AddComponent<UILabel>().text = label;
        EventDelegate.Set(go.AddComponent<UIButton>().onClick, () =>
        {
            // The picked label moves to the front: any earlier copy is removed, it goes to index
            // 0, and the list is cut to HistoryCount. With HistoryCount 0 the list is empty after
            // every click.
            var picked = history;
            picked.Remove(label);
            picked.Insert(0, label);
            if (picked.Count > HistoryCount)
            {
                picked.RemoveRange(HistoryCount, picked.Count - HistoryCount);
            }
            action();
        });
        // Each remembered button goes to index 1, right after the title. A remembered button added
        // later lands in front of earlier ones, so they show in reverse order of adding, not of
        // picking.
        if (history.Contains(label))
        {
            // After the title.
            go.transform.SetSiblingIndex(1);
        }
    }

    public void Show(bool show = true)
    {
        gameObject.SetActive(show);
    }

    public void Close()
    {
        // Destroy takes effect at the end of the frame, so OnClose still runs while the object
        // exists.
        Destroy(gameObject);
        if (OnClose != null)
        {
            OnClose();
        }
    }
}
