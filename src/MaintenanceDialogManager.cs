/*
 * Shows the maintenance dialog on request. Closing it opens a web page and quits the application.
 */
using UnityEngine;

public class MaintenanceDialogManager : MonoBehaviour
{
    public void startDialog()
    {
        base.transform.gameObject.SetActive(true);
    }

    public void OnClose()
    {
        Application.OpenURL("http://www.studio.example/");
        Application.Quit();
    }
}
