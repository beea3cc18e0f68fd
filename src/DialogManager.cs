using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of modal panels: the newest is shown above the others until it is closed.
/// </summary>
public class DialogManager : MonoAutoSingleton<DialogManager>
{
    public const int DepthStep = 10;
    public const int BaseDepth = 100;

    public Stack<UIPanel> Stack = new Stack<UIPanel>();

    public static DialogManager S
    {
        get { return Instance; }
    }

    public static void Open(UIPanel panel)
    {
        panel.depth = BaseDepth + S.Stack.Count * DepthStep;
        S.Stack.Push(panel);
        panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the newest modal panel.
    /// </summary>
    public static void Close()
    {
        if (S.Stack.Count == 0)
        {
            return;
        }
        UIPanel panel = S.Stack.Pop();
        if (panel != null)
        {
            panel.gameObject.SetActive(false);
        }
    }
}
