/*
 * Runs a tutorial overlay that frames a target rectangle with four edge sprites and a circle, with
 * an optional speech balloon and a fairy beside it. Each of UserAskClick, UserAskRightClick and
 * UserFocus places the frame and picks how the overlay may be dismissed: by a normal click, by the
 * right mouse button, or by clicking anywhere. Dismissal just deactivates this GameObject. Clicks
 * are debounced with lastClick and are ignored while UserWait's coroutine holds isWaiting. SetText
 * reads positions that SetSpriteSize sets, so it belongs after one of the UserAsk or UserFocus
 * calls.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using SLua;

[CustomLuaClass]
public class FilterTutorial : MonoBehaviour
{
	public GameObject HighlightContainer;
	public GameObject BlockerContainer;

	public GameObject Fairy;

	public UISprite LeftSprite;
	public UISprite RightSprite;
	public UISprite TopSprite;
	public UISprite BottomSprite;
	public UISprite CircleSprite;

	public GameObject ClickContainer;
	public GameObject BalloonContainer;

	public UISprite BalloonSprite;
	public UILabel BalloonText;

	private bool clickAnywhere;
	private bool clickRight;
	private float lastClick;



	[HideInInspector]
	public bool touchFilter;

	public void OnTouch()
	{
		touchFilter = true;
	}

	/// <summary>
	/// The frame is centred at (x,y), and edges sit at half the width or height; width 200 and
	/// height 100 put left at -100, right at 100, top at 50 and bottom at -50. The balloon goes to
	/// the top-right corner (100,50), and the fairy goes to (170,0), turned 180 degrees.
	/// </summary>
	void SetSpriteSize(float x, float y, float width, float height)
	{
		transform.localPosition = new Vector3(x, y, 0);

		LeftSprite.transform.localPosition = new Vector3(-width / 2, 0);

		RightSprite.transform.localPosition = new Vector3(+width / 2, 0);

		TopSprite.transform.localPosition = new Vector3(0, height / 2);
		TopSprite.width = Mathf.RoundToInt(width);

		BottomSprite.transform.localPosition = new Vector3(0, -height / 2);
		BottomSprite.width = Mathf.RoundToInt(width);

		BalloonContainer.transform.localPosition = new Vector3(width / 2, height / 2);

		Fairy.transform.localPosition = new Vector3(width / 2 + 70, height / 2 - 50);
		Fairy.transform.localEulerAngles = new Vector3(0, 180, 0);
	}

	public void SetText(string text = "", int width = 250, int height = 80)
	{
		gameObject.SetActive(true);

		// An empty text hides the balloon and stops here, leaving the overlay shown with no
		// message.
		BalloonContainer.gameObject.SetActive(!string.IsNullOrEmpty(text));
		if (string.IsNullOrEmpty(text)) return;

		BalloonSprite.flip = UIBasicSprite.Flip.Nothing;

		// moveX and moveY give the balloon position in the parent's space. Past 500 on x or 420 on
		// y, the balloon is flipped and moved back across the frame; the fairy is also mirrored to
		// the other side on the x case.
		float moveX = BalloonContainer.transform.localPosition.x + transform.localPosition.x;
		float moveY = BalloonContainer.transform.localPosition.y + transform.localPosition.y;
		float marginX = 75f;
		float marginY = -25;

		// 右下
		if (moveX > 500 && moveY > 420)
		{
			BalloonSprite.flip = UIBasicSprite.Flip.Both;

			// Example: with balloon x 100, marginX is 75 - 200 - 450 - 150 = -725, so the balloon
			// moves to x -625.
			marginX += BalloonContainer.transform.localPosition.x * -2 - 450 - 150;
			marginY += Mathf.Max(40, BalloonContainer.transform.localPosition.y) * -2 - 70;

			Fairy.transform.localPosition = new Vector3(-Fairy.transform.localPosition.x, Fairy.transform.localPosition.y);
			Fairy.transform.localEulerAngles = Vector3.zero;
		}
		// 右
		else if (moveX > 500)
		{
			BalloonSprite.flip = UIBasicSprite.Flip.Horizontally;

			marginX += BalloonContainer.transform.localPosition.x * -2 - 450 - 150;

			Fairy.transform.localPosition = new Vector3(-Fairy.transform.localPosition.x, Fairy.transform.localPosition.y);
			Fairy.transform.localEulerAngles = Vector3.zero;
		}
		// 下
		else if (moveY > 420)
		{
			BalloonSprite.flip = UIBasicSprite.Flip.Vertically;

			marginY += Mathf.Max(40, BalloonContainer.transform.localPosition.y) * -2 - 70;
		}

		// The margin is added to the current balloon position, so a second SetText without a new
		// SetSpriteSize moves the balloon again.
		BalloonContainer.transform.localPosition = new Vector3(
			BalloonContainer.transform.localPosition.x + marginX,
			BalloonContainer.transform.localPosition.y + marginY);

		BalloonText.text = text;
	}

	public void UserAskClick(float x, float y, float width, float height)
	{
		gameObject.SetActive(true);
		SetSpriteSize(x, y, width, height);

		ClickContainer.SetActive(true);
		BalloonContainer.gameObject.SetActive(false);

		clickAnywhere = false;
		clickRight = false;
	}

	public void UserAskRightClick(float x, float y, float width, float height)
	{
		gameObject.SetActive(true);
		SetSpriteSize(x, y, width, height);

		ClickContainer.SetActive(true);
		BalloonContainer.gameObject.SetActive(false);

		clickAnywhere = false;
		clickRight = true;
	}

	public void UserFocus(float x, float y, float width, float height)
	{
		gameObject.SetActive(true);
		SetSpriteSize(x, y, width, height);

		ClickContainer.SetActive(false);
		BalloonContainer.gameObject.SetActive(false);

		clickAnywhere = true;
		clickRight = false;
	}

	public void Click()
	{
		// 右クリック判定
		if (clickRight) return;
		// In right-click mode only Update's right-button check dismisses, and a second click
		// within 0.25 s of the last is dropped.
		if (isWaiting || Time.time - lastClick < 0.25f) return;
		lastClick = Time.time;

		gameObject.SetActive(false);
	}

	public void ClickAround()
	{
		// クリックしたらあそこ判定
		if (!clickAnywhere) return;
		if (isWaiting || Time.time - lastClick < 0.25f) return;
		lastClick = Time.time;

		gameObject.SetActive(false);
	}

	public void UserWait(float time)
	{
		// The coroutine runs on a manager's object because this one is deactivated when the wait
		// ends. Screens that have neither manager throw here.
		if (HomeManager.instance != null)
		{
			HomeManager.instance.StartCoroutine(UserWaitCoroutine(time));
		}
		else if (GameManager.instance != null)
		{
			GameManager.instance.StartCoroutine(UserWaitCoroutine(time));
		}
		else
		{
			throw new System.Exception("Cannot wait on this screen");
		}
	}

	private bool isWaiting = false;

	private IEnumerator UserWaitCoroutine(float time)
	{
		isWaiting = true;
		HighlightContainer.SetActive(false);
		BlockerContainer.SetActive(true);
		gameObject.SetActive(true);
		// While waiting, the blocker is shown in place of the highlight, and every click path
		// returns early on isWaiting.
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
		HighlightContainer.SetActive(true);
		BlockerContainer.SetActive(false);
		isWaiting = false;
	}



	private KeyCodeManager keyCodeManager;

	void Start () {
		keyCodeManager = new KeyCodeManager();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// クリック待ちでは無い 0.35秒経っている
		if (isWaiting || Time.time - lastClick < 0.35f) return;

		// 右クリック判定
		if (clickRight && Input.GetMouseButtonDown(1))
		{
			gameObject.SetActive(false);
			lastClick = Time.time;
		}

		// The keyboard submit key dismisses only in this scene, and it goes through Click, so it
		// obeys the same right-click and debounce rules.
		if (DfangUtil.GetSceneName() == "03_Game")
		{
			// クリック
			if (keyCodeManager.OnKeyDown(InputManager.KEYTYPE.ui_submit))
			{
				Click();
			}
		}
	}
}
