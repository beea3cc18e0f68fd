using UnityEngine;

/// <summary>
/// The menu the Escape key opens on the home screen: asks whether to quit the game.
/// </summary>
public class EscapeKeyManager : MonoSingleton<EscapeKeyManager>
{
    /// <summary>
    /// True while the menu waits for its answer; other key handling stands aside meanwhile.
    /// </summary>
    public bool IsOpen { get; private set; }

    public void EscapeHomeMenu()
    {
        if (IsOpen)
        {
            return;
        }
        IsOpen = true;
        CommonDialog.Instance.Open2(
            StringManager.T("System:ESCAPE_MENU_TITLE"),
            StringManager.T("System:ESCAPE_MENU_QUIT"),
            n =>
            {
                IsOpen = false;
                // Index 0 is the Yes button.
                if (n == 0)
                {
                    Application.Quit();
                }
            });
    }
}
