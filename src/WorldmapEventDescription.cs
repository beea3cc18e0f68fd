/*
 * Shows the event-area side panel on the world map: a column of downloaded banner images, one per
 * open event area, plus a challenge panel listing each dungeon's missions and the area's exchange
 * item. Show builds the banners through Setup on first use or after a language change, slides the
 * panel up, then opens the challenge panel; Hide reverses this. Select picks the area whose banner
 * and data drive the challenge panel, and SetChallenge rebuilds that panel inside a DOTween
 * sequence. isOpen, positionTween and positionChallengeTween are shared, and each new animation
 * kills the previous one before it starts.
 */
using UnityEngine;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia;
using RenriRia.CS;
using DG.Tweening;

public class WorldmapEventDescription : MonoBehaviour
{
	/// <summary>
	/// 設定でルートになるオブジェクト
	/// </summary>
	public GameObject BannerBase;
	public GameObject ChallengePanel;
	public UIButton WebInfoButton;
	public GameObject ExchangePanel;
	public GameObject NoExchangePanel;

	/// <summary>
	/// 各バナーオブジェクトを代入して保持
	/// </summary>
	private GameObject[] banners = new GameObject[256];
	/// <summary>
	/// Parallel to banners and to UserData EventAreas: slot i holds the area Id of the banner made
	/// from EventAreas[i], and a slot only means something where banners[i] is not null.
	/// </summary>
	private int[] banners_ids = new int[256];
	private Master.AreaData selectedArea;

	/// <summary>
	/// Local Y of the whole panel when hidden and when shown, and local X of the challenge panel
	/// when closed.
	/// </summary>
	private readonly int positionHidden = -1600;
	private readonly int positionVisible = -530;
	private readonly int positionChallengeHidden = -620;

	private bool init = false;
	private Tween positionTween;
	private Tween positionChallengeTween;
	private bool isOpen = false;

	public void Start()
	{
		init = false;
		isOpen = false;
		// Zero-length tweens snap both panels off-screen, so nothing is visible before the first
		// Show.
		Hide (true);
		HideChallenge (true);
	}

	public void OnDisable()
	{
		if ( this.gameObject == null )
			return;
		
		Hide (true);
		HideChallenge (true);
	}

	public void Setup()
	{
		// The template stays inactive; each copy is activated only after its image has loaded.
		BannerBase.gameObject.SetActive (false);

		for (int i=0; i<banners.Length; ++i)
		{
			if ( banners[i] == null )
				continue;

			GameObject.Destroy( banners[i] );
			banners[i] = null;
		}

		// Banner slot i matches EventAreas index i, so Select can map a slot back to its area;
		// closed areas and areas with no banner URL leave their slot null.
		for (int i=0; i<UserData.Instance.Event.EventAreas.Count; ++i) 
		{
			UserData.EventArea area = UserData.Instance.Event.EventAreas [i];
			Master.AreaData data = StageDataManager.Instance.areaDataDict [area.AreaId];

			if (!area.IsOpen) 
			{
				continue;
			}

			// The banner for the current language wins, then the other language's banner, then the
			// generic BannerUrl. For example, in English with an empty BannerEnUrl but a set
			// BannerJaUrl, the Japanese banner is used.
			string jaOrUrl = Language.IsEnglish ? data.BannerEnUrl : data.BannerJaUrl;
			string enOrUrl = Language.IsEnglish ? data.BannerJaUrl : data.BannerEnUrl;
			string locUrl = data.BannerUrl;
			if ( !string.IsNullOrEmpty(jaOrUrl) )
			{
				locUrl = jaOrUrl;
			}
			else if ( !string.IsNullOrEmpty(enOrUrl) )
			{
				locUrl = enOrUrl;
			}

			if ( string.IsNullOrEmpty(locUrl) )
				continue;

			GameObject newBanner = (GameObject)GameObject.Instantiate( BannerBase );
			newBanner.transform.SetParent (BannerBase.transform.parent, false);

			UITexture tex = newBanner.GetComponent<UITexture>();
			// Depth follows the EventAreas index, so later areas draw above earlier ones.
			tex.depth = i;

			// The coroutine runs on HomeManager, so deactivating this panel does not stop the
			// download.
			HomeManager.Instance.StartCoroutine( 
				DfangUtil.LoadHttpImage( locUrl, tex, true, () => {
					newBanner.name = "Area" + data.Id;
					newBanner.gameObject.SetActive (true);	
				}) 
			);

			banners [i] = newBanner;
			banners_ids[i] = data.Id;
		}

		// Stored so Show can tell when the language has changed and rebuild the banners.
		currentLocale = I2.Loc.LocalizationManager.CurrentLanguageCode;
	}

	/// <summary>
	/// Walks EventAreas from last to first. Once the banner for areaId is found, that banner and
	/// every banner visited after it slide to x 0 with a bounce, while the ones visited before
	/// slide out to -580. For banners 0, 1 and 2 with the target at 1, banner 2 goes to -580 and
	/// banners 1 and 0 go to 0. skip makes both moves instant.
	/// </summary>
	public void Select(int areaId, bool skip=false)
	{
		bool selected = false;
		for ( int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i ) 
		{
			UserData.EventArea area = UserData.Instance.Event.EventAreas [i];
			Master.AreaData data = StageDataManager.Instance.areaDataDict [area.AreaId];

			if ( banners[i] == null ) 
			{
				continue;
			}

			if (banners_ids [i] == areaId) {
				selected = true;
				selectedArea = data;

				// The web info button is shown only when the area has an InfoUrl for ClickUrl to
				// open.
				WebInfoButton.gameObject.SetActive ( ! string.IsNullOrEmpty(data.InfoUrl) );
			}

			if (selected) {
				banners [i].transform.DOLocalMoveX (0.0f, (skip) ? 0.0f : 1.0f).SetEase(Ease.OutBounce);
			}else {
				banners [i].transform.DOLocalMoveX (-580.0f, (skip) ? 0.0f : 0.4f).SetEase (Ease.OutQuad);
			}
		}

		// Looks selectedArea up again by AreaId, so an area with no banner can still become the
		// selection; if EventAreas has no such area, the previous selectedArea is kept.
		UserData.EventArea find = UserData.Instance.Event.EventAreas.Find (
			(UserData.EventArea area) => { return area.AreaId == areaId; }
		);

		if (find != null) {
			selectedArea = (StageDataManager.Instance.areaDataDict [find.AreaId] != null) ? StageDataManager.Instance.areaDataDict [find.AreaId] : selectedArea;
		}

		// An already open challenge panel is reopened so it shows the new area's missions.
		if (isOpen)
			SetChallenge (true, false);
	}

	public void Show(bool skip = false)
	{
		// Setup stores the language code, so a mismatch means the banners must be rebuilt with the
		// new language's URLs.
		if ( currentLocale != I2.Loc.LocalizationManager.CurrentLanguageCode )
		{
			// reset when language changed
			init = false;
		}

		gameObject.SetActive (true);

		if ( !init )
		{
			Setup ();
			init = true;
		}

		if (positionTween != null)
			positionTween.Kill ();

		positionTween = this.transform.DOLocalMoveY (positionVisible, (skip) ? 0.001f : 0.5f).SetEase(Ease.OutQuad);

		// An already open challenge panel is closed instantly; otherwise the panel opens once the
		// slide-in finishes.
		if (isOpen)
			SetChallenge (false, true);
		else 
			positionTween.OnComplete (() => SetChallenge (true, false));
	}

	public void Hide(bool skip = false)
	{
		if (positionTween != null)
			positionTween.Kill ();

		// The challenge panel closes first, and the object is deactivated only when the slide-out
		// completes.
		SetChallenge (false);

		positionTween = 
			this.transform
			.DOLocalMoveY (positionHidden, (skip) ? 0.001f : 0.3f)
			.SetEase(Ease.InQuad)
			.OnComplete (() => gameObject.SetActive (false));
	}

	public void ClickUrl()
	{
		HomeManager.Instance.OpenWebView(selectedArea.InfoUrl, "Event", StringManager.T ("Fairy:OPEN_EVENT_DETAILS"));
	}

	/// <summary>
	/// Challenge Panel
	/// </summary>

	public GameObject MissionBase;
	public GameObject TitleMissionBase;

	public UISprite itemSprite;
	public UILabel itemLabel;
	
	private GameObject[] missionButtons = new GameObject[256];
	private string currentLocale;

	/// <summary>
	/// Kills any running challenge tween, then builds one sequence: it closes the panel if it is
	/// open, and afterwards a callback rebuilds the contents. The panel slides in again only when
	/// open is true and at least one row was built, so a call with open false just closes and
	/// refreshes.
	/// </summary>
	public void SetChallenge(bool open, bool skip = false)
	{
		if (positionChallengeTween != null) {
			positionChallengeTween.Kill ();
		}

		Sequence seq = DOTween.Sequence();

		if (isOpen) {
			seq.Append( this.HideChallenge (skip) );
		}

		seq.AppendCallback (() => {

			// With an area selected, ExchangePanel shows when it has an ExchangeId and
			// NoExchangePanel when ExchangeId is 0; with no selection both are hidden.
			ExchangePanel.gameObject.SetActive( selectedArea != null && selectedArea.ExchangeId != 0);
			NoExchangePanel.gameObject.SetActive (selectedArea != null && selectedArea.ExchangeId == 0);
		
			if(selectedArea != null){
				int stackId = selectedArea.ExchangeId;
				UserData.StackItem item = UserData.Instance.FindStackItemById(stackId);
				// The sprite name is built from the stack item id, and the atlas is looked up by
				// that same name.
				string spriteName = "mc_stack_item" + item.StackItemId;
				
				itemSprite.atlas = MapChipsIconManager.Instance.GetAtlas(spriteName);
				itemSprite.spriteName = spriteName;
				
				itemLabel.text = "x" + item.Num;
			}

			int number = UpdateChallengeList();

			UIWidget titleWid = this.TitleMissionBase.GetComponentInParent<UIWidget>();
				
			if(titleWid == null) 
				return;

			// Stops for a missing widget or one whose name contains "Anchor"; in that case the
			// panel is not slid back in.
			if(titleWid.name.Contains("Anchor")) 
				return;

			titleWid.transform.DOLocalMoveY(0.5f,0f);

			// Each row is 75 units tall, so 4 rows give a height of 300 and a collider centred at
			// y -150, spanning downward from the top.
			titleWid.height = 75 * number;
			titleWid.GetComponent<BoxCollider>().center = new Vector3(0,titleWid.height/-2f,0);

			UIScrollView scroll = this.TitleMissionBase.GetComponentInParent<UIScrollView>();
			scroll.ResetPosition ();
			scroll.UpdateScrollbars ();

			if(open && number > 0)
			{
				titleWid.transform.DOLocalMoveY(0f,1f);
				// This callback runs after the sequence has been stored in the field, so the field
				// then points at the slide-in tween, and a later SetChallenge kills that tween.
				positionChallengeTween = this.ShowChallenge (skip);
			}

			
		});

		positionChallengeTween = seq;
	}

	/// <summary>
	/// Destroys the old rows and rebuilds them for selectedArea: each dungeon with mission data
	/// gets a title row with its description, then one row per mission. The return value counts all
	/// rows, titles included. With no selectedArea the old rows stay and 0 is returned.
	/// </summary>
	private int UpdateChallengeList(){
		int count = 0;

		if (selectedArea != null) {
						
			for (int i=0; i<this.missionButtons.Length; ++i) {
				if (this.missionButtons [i] == null)
					continue;
				
				GameObject.Destroy (this.missionButtons [i]);
				this.missionButtons [i] = null; 
			}
			
			for (int i=0; i<selectedArea.dungeons.Count; ++i) {
				
				// Dungeon index i is also checked against the story area count and against the
				// user's MaxAreaNo, parsed as an integer; failing either check skips the dungeon.
				if (StageDataManager.Instance.areas.Count <= i)
					continue;
				
				if (int.Parse (UserData.Instance.Settings.MaxAreaNo) < i)
					continue;
				
				
				Master.DungeonData dungeon = selectedArea.dungeons [i];
				
				if (dungeon.mission_jobject == null)
					continue;
				
				this.missionButtons [count] = (GameObject)GameObject.Instantiate (this.TitleMissionBase);
				this.missionButtons [count].name = "TitleMission" + count;
				this.missionButtons [count].transform.parent = this.TitleMissionBase.transform.parent;
				this.missionButtons [count].transform.localScale = Vector3.one;
				// Rows stack downward with centres 75 units apart: count 0 sits at -37.5 and count
				// 1 at -112.5.
				this.missionButtons [count].transform.localPosition = new Vector3 (0f, (count + 0.5f) * -75f, 0f);
				this.missionButtons [count].SetActive (true);
				this.missionButtons [count].GetComponentInChildren<UILabel> ().text = dungeon.Description;

				++count;
				
				for (int j=0; j<dungeon.mission_jobject.Count; ++j) 
				{
					bool achieved = UserData.Instance.IsMissionAchieved (dungeon.Id, j);
					
					JObject jobj = dungeon.mission_jobject [j];
					
					PresentCommand2 present = JsonUtil.Deserialize<PresentCommand2> (jobj ["action"]);
					
					// The row text joins the mission condition with the description of the reward
					// parsed from the mission's "action" field.
					string text = StringManager.T ("System:DIALOG_CHALLENGE_CONDITION", DfangUtil.MissionJsonToString (jobj), present.ToPresentCommand ().ToDescriptionString (false));
					
					this.missionButtons [count] = (GameObject)GameObject.Instantiate (this.MissionBase);
					this.missionButtons [count].name = "Mission" + count;
					this.missionButtons [count].transform.parent = this.MissionBase.transform.parent;
					this.missionButtons [count].transform.localScale = Vector3.one;
					this.missionButtons [count].transform.localPosition = new Vector3 (0f, (count + 0.5f) * -75f, 0f);
					this.missionButtons [count].SetActive (true);
					
					this.missionButtons [count].GetComponentInChildren<UILabel> ().text = text;
					// The star child is shown only for missions the user has achieved, looked up
					// by dungeon Id and mission index.
					this.missionButtons [count].transform.FindChild ("Sprite(Star)").gameObject.SetActive (achieved);
					
					++count;
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// isOpen changes when the slide starts, not when it ends, so a call made during the slide
	/// already sees the new state.
	/// </summary>
	private Tween ShowChallenge(bool skip = false)
	{
		return 
			ChallengePanel.transform
				.DOLocalMoveX(positionChallengeVisible, (skip)?0.0f:0.3f)
					.OnStart(()=>
				         {
					isOpen = true;
					
				});
		        
	}
	
	private Tween HideChallenge(bool skip = false)
	{
		return 
			ChallengePanel.transform
				.DOLocalMoveX(positionChallengeHidden, (skip)?0.0f:0.3f)
				.OnStart(()=>
				         {
					isOpen = false;
					
				});
	}

	private readonly int positionChallengeVisible = 0;

	public void ClickExchange()
	{
		// Ignored while back-button navigation is disabled.
		if ( !HomeManager.Instance.panelManager.IsBackButtonEnable )
			return;

		HomeManager.Instance.OpenExchangeWebView (selectedArea.Id);
	}
}
