/*
 * Watches the screen's width and height and switches the UI between portrait and landscape
 * layouts. On a switch it tells the UI controller and rescales the optional panels, skipping any
 * that are unassigned. screenMode remembers the current layout (0 landscape, 1 portrait), so
 * Update reapplies a layout only when the orientation actually flips.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	public GameObject gamePanel;
	public GameObject dialogPanel;
	public GameObject gameOverPanel;
	public GameObject fairyPanel;
	public GameObject fangListPanel;
	public GameObject statusObject;
	public GameObject messageWindow;
	public GameObject itemDialog;
	public UIController uiController;
	public GameObject labelArrow;

	private int screenMode = 0;

	private Vector3 portraitUIScale = Vector3.one;
	private Vector3 portraitFairyScale = Vector3.one;
	
	void Start ()
	{
		// A square screen falls to landscape.
		if (Screen.width < Screen.height) {
			setPortraitMode ();
		} else {
			setLandscapeMode ();
		}
	}
	
	void Update ()
	{
		// Strict comparisons mean a square screen triggers neither switch and keeps the current
		// layout.
		if (screenMode == 0) {
			if (Screen.width < Screen.height) {
				setPortraitMode ();
			}
		} else {
			if (Screen.width > Screen.height) {
				setLandscapeMode ();
			}
		}
	}
	
	private void setLandscapeMode ()
	{
		screenMode = 0;
		if (uiController) {
			uiController.SetLandscapeMode ();
		}
		if (dialogPanel) {
			dialogPanel.transform.localScale = Vector3.one;
		}
		if (gameOverPanel) {
			gameOverPanel.transform.localScale = Vector3.one;
		}
		if (fairyPanel) {
			fairyPanel.transform.localScale = Vector3.one;
		}
		if (fangListPanel) {
			fangListPanel.transform.localScale = Vector3.one;
		}
		if (statusObject) {
			statusObject.transform.localScale = Vector3.one;
		}
		if (messageWindow) {
			messageWindow.transform.localScale = Vector3.one;
		}
	}
	
    public float ls_scale = 1.35f;
    public float pr_scale = 1.35f;
        
    private void setPortraitMode ()
	{
		screenMode = 1;
		if (uiController) {
			uiController.SetPortraitMode ();
		}
		if (dialogPanel) {
			dialogPanel.transform.localScale = portraitUIScale;
		}
		if (gameOverPanel) {
			gameOverPanel.transform.localScale = portraitUIScale;
		}
		if (fairyPanel) {
			// The fairy and fang list panels share a separate portrait scale from the other
			// panels.
			fairyPanel.transform.localScale = portraitFairyScale;
		}
		if (fangListPanel) {
			fangListPanel.transform.localScale = portraitFairyScale;
		}
		if (statusObject) {
			statusObject.transform.localScale = portraitUIScale;
		}
		if (messageWindow) {
			messageWindow.transform.localScale = portraitUIScale;
		}
	}
}
