/*
 * Shows a guide label that hides itself Autoclose seconds after each enable, or at once in any
 * frame where the FairyDialogManager instance is active in the hierarchy. SetText strips tags from
 * the text, and Show only displays the label when that text is non-empty.
 */
using UnityEngine;

public class FairyGuideManager : MonoBehaviour
{
	/// <summary>
	/// <br>同時に滞在できる時間</br>
	/// </summary>
	public float Autoclose = 5;
	public UILabel fairyGuideText;

	private float countdown;

	public bool IsActive { get; private set; }

	void OnEnable()
	{
		countdown = Autoclose;
	}

	void Update()
	{
		countdown -= Time.deltaTime;
		if (MonoSingletonByName<FairyDialogManager>.instance.gameObject.activeInHierarchy) countdown = 0;
		if (countdown <= 0) gameObject.SetActive(false);
	}

	public void SetText(string str)
	{
		fairyGuideText.text = StringManager.CleanupTags(str);
	}


	public void Show()
	{
		gameObject.SetActive(false);

		if (!string.IsNullOrEmpty(fairyGuideText.text))
		{
			gameObject.SetActive(true);
			IsActive = true;
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		IsActive = false;
	}
}
