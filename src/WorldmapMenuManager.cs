/*
 * Builds and lays out the world map's list of area buttons, holding either the story areas of the
 * current worldmap index or the open event areas. It keeps the selection, the map zoom and the
 * event description panel in step. UpdateButtons clears and recreates the buttons through
 * ShowStories or ShowEvents, SelectArea toggles one selected area Id, and ReplaceArea stacks the
 * buttons and resizes the scroll collider after changes. In event mode Update re-checks timed
 * event areas every 90 seconds, and a click on a locked event area opens an unlock dialog that
 * spends stack items through a web request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenriRia;
using DG.Tweening;

public class WorldmapMenuManager : MonoBehaviour {


	[Header("Center/FairyDialog")]
	public FairyDialogManager FairyDialogManager;

	public MonsterSwordManager MonsterSwordManager;

	public WorldmapEventDescription EventDescription;

	public GameObject SystemModal;

	[Header("Game Objects")]
	public GameObject AreaButtonBase;
	public WorldmapManager Worldmap;
	public BoxCollider ScrollviewPanel;

	/// <summary>
	/// MANAGING
	/// </summary>

	public int Selected { get { return selected; } }
	public WorldmapAreaButton PriorityArea { get; private set; }

	/// <summary>
	/// Indexed by story area number in story mode and by EventAreas index in event mode; empty
	/// slots are null.
	/// </summary>
	private WorldmapAreaButton[] areaButtons = new WorldmapAreaButton[256];
	/// <summary>
	/// Area Id of the open button, or -1 when none is selected.
	/// </summary>
	private int selected = -1;
	private int index;

	public void ResetSelection()
	{
		selected = -1;
	}

	public void CleanButtons()
	{
		for ( int i=areaButtons.Length - 1; i>=0; --i )
		{
			if ( areaButtons[i] == null )
				continue;
			
			GameObject.Destroy( areaButtons[i].gameObject );
			areaButtons[i] = null; 
		}
	}

	/// <summary>
	/// Returns the WorldmapId of each open event area, starting from the last EventAreas entry.
	/// </summary>
	public List<int> GetEventList()
	{
		List<int> ret = new List<int>();

		for ( int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i ) 
		{
			UserData.EventArea eventData = UserData.Instance.Event.EventAreas [i];
			Master.AreaData areaData = StageDataManager.Instance.areaDataDict [eventData.AreaId];
			
			if ( !eventData.IsOpen ) 
			{
				continue;
			}

			ret.Add (areaData.WorldmapId);
		}

		return ret;
	}

	public bool IsEventExist(int search)
	{
		for ( int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i ) 
		{
			UserData.EventArea eventData = UserData.Instance.Event.EventAreas [i];
			Master.AreaData areaData = StageDataManager.Instance.areaDataDict [eventData.AreaId];
			
			if ( !eventData.IsOpen ) 
			{
				continue;
			}

			// Compares against the button stored at the same EventAreas index.
			if(areaButtons[i].Id == search){
				return true;
			}
		}

		return false;
	}

	public void UpdateButtons(int index, bool isStory, bool isTuto=false)
	{
		CleanButtons();
		// Zero-based worldmap index; ShowStories compares it with WorldmapId - 1.
		this.index = index;

		if (isStory) {
			ShowStories(isTuto);
		} else {
			ShowEvents();
		}

		((UIScrollView)gameObject.transform.parent.parent.gameObject.GetComponent<UIScrollView>()).RestrictWithinBounds(true);
	}

	/// <summary>
	/// Only re-clamps the enclosing scroll view within its bounds.
	/// </summary>
	public void UpdateNewButtons(int index)
	{
		
		((UIScrollView)gameObject.transform.parent.parent.gameObject.GetComponent<UIScrollView>()).RestrictWithinBounds(true);
	}

	/// <summary>
	/// Creates a button from the template at slot no, placed 140 units lower for each step of
	/// number. The name pads no+1 to three digits, so no 4 becomes "Area005".
	/// </summary>
	private void InstantiateButton(int no, int number)
	{		
		GameObject newButton = (GameObject)GameObject.Instantiate(AreaButtonBase);
		newButton.SetActive(true);
		newButton.transform.parent = gameObject.transform;
		newButton.transform.localPosition = new Vector3(0, -140 * number, 0);
		newButton.transform.localScale = Vector3.one;
		newButton.name = "Area" + string.Format("{0:D3}", no+1);
		
		areaButtons[no] = newButton.GetComponent<WorldmapAreaButton>();
	}

	/// <summary>
	/// Stories
	/// </summary>

	private bool refresh = false;

	/// <summary>
	/// Walks the areas from the user's area number down to 0 and keeps those on this worldmap that
	/// exist in StageDataManager and do not exceed MaxAreaNo; in tutorial mode only area 0 passes.
	/// PriorityArea becomes the first button created, the highest-numbered area. Setting refresh to
	/// false stops the timed polling in Update.
	/// </summary>
	private void ShowStories(bool isTuto, bool autoReplace = true)
	{
		refresh = false;

		int maxAreaNo = this.Worldmap.UserAreaNo;
		PriorityArea = null;
		
		int number = 0;
		
		for(int i = maxAreaNo; i>=0; i--)
		{
			if( StageDataManager.Instance.areas.Count <= i )
				continue;
			
			if(int.Parse(UserData.Instance.Settings.MaxAreaNo) < i)
				continue;
			
			if(StageDataManager.Instance.areas[i].WorldmapId - 1 != index)
				continue;

			if( isTuto && i >= 1 )
				continue;
			
			if( areaButtons[i] == null ) {
				
				InstantiateButton(i, number);

				if ( null == PriorityArea )
					PriorityArea = areaButtons [i];

				number++;
			}
			
			if (autoReplace && areaButtons [i] != null) {

				ShowStory(i);
			}	
		}

		if(autoReplace){
			this.ReplaceArea ( true );

			UIScrollView scroll = this.ScrollviewPanel.GetComponentInParent<UIScrollView>();
			scroll.ResetPosition();
		}
	}

	private void ShowStory(int no)
	{
		areaButtons[no].SetupStory(StageDataManager.Instance.areas[no]);
		areaButtons[no].gameObject.SetActive(true);
	}

	public UserData.EventArea GetEventArea(int areaId)
	{
		return UserData.Instance.Event.EventAreas.Find(
			(UserData.EventArea x) => { return x.AreaId == areaId; }
		);
	}

	/// <summary>
	/// Searches only the first EventAreas.Count slots and returns 0 when no button has that Id.
	/// </summary>
	public int GetButtonAreaNo(int areaId)
	{
		for ( int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i ) 
		{
			if (areaButtons [i] != null && areaButtons [i].Id == areaId) {
				return i;
			}
		}

		return 0;
	}

	/// <summary>
	/// Events
	/// </summary>

	private void ShowEvents()
	{
		// Turns on the timed refresh in Update for event mode.
		refresh = true;

		if (UserData.Instance.Event == null)
			return;

		int number = 0;

		for ( int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i ) 
		{
			UserData.EventArea event_data = UserData.Instance.Event.EventAreas [i];
			Master.AreaData area = StageDataManager.Instance.areaDataDict [event_data.AreaId];

			if ( !event_data.IsOpen ) 
			{
				continue;
			}

			if ( areaButtons[i] == null ) 
			{
				InstantiateButton (i, number);
				// Overwritten for each new button, so it ends as the open event area with the
				// lowest index.
				PriorityArea = areaButtons[i];
				number++;
			}

			if ( areaButtons [i] != null ) {
				ShowEvent (event_data, area, i);
			}
		}

		this.ReplaceArea ( true );

		UIScrollView scroll = this.ScrollviewPanel.GetComponentInParent<UIScrollView> ();
		scroll.ResetPosition ();
	}

	private void ShowEvent(UserData.EventArea evt, Master.AreaData area, int no)
	{
		areaButtons[no].SetupEvent(evt, area);
		areaButtons[no].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 設定・不思議などのダイアログが開いているかどうかを返す
	/// </summary>
	public bool IsOverlayOpen()
	{
		// True when the fairy dialog, the monster sword view or any child of SystemModal is
		// active.
		if ( this.FairyDialogManager.isActiveAndEnabled )
			return true;
		
		if ( this.MonsterSwordManager.isActiveAndEnabled )
			return true;
		
		for ( int i=0 ; i<SystemModal.transform.childCount ; ++i )
		{
			if ( SystemModal.transform.GetChild(i).gameObject.activeInHierarchy )
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Worldmap
	/// </summary>

	/// <summary>
	/// クリック・不思議・クリアしたときに使う
	/// </summary>

	public void SelectArea(int id, bool skip = false, bool fastMenu = false)
	{		
		// In event mode a locked area opens the unlock dialog instead, and the selection stays as
		// it was.
		if ( Worldmap.Mode == WorldmapMode.Event )
		{
			if ( id != -1 )
			{
				UserData.EventArea eventArea = GetEventArea(id);
						
				if ( eventArea != null && eventArea.Locked )
				{
					ClickLockedArea( eventArea );
					return;
				}
			}
		}
		
		// Clicking the selected area again deselects it: with selected 5 and id 5 the result is
		// -1, and any other id becomes the selection.
		selected = (selected == id ) ? -1 : id;

		if (Worldmap.Mode == WorldmapMode.Event) {

			if (selected == -1) {
				EventDescription.Hide ();
			} else {
				EventDescription.Show ();
				EventDescription.Select (id, skip);
			}
		}


		// The matching button opens and the map zooms to its area, while all others close; with
		// nothing selected the map zooms out.
		for ( int i=areaButtons.Length - 1; i >=0 ; --i )
		{
			if ( areaButtons[i] == null )
				continue;

			if ( areaButtons[i].Id == selected ) {
				areaButtons[i].Open( skip || fastMenu );
				Worldmap.CurrentMap.ZoomIn( areaButtons[i].Area, false );
			} else {
				areaButtons[i].Close( skip || fastMenu );
			}
		}

		if ( selected == -1 ) {
			Worldmap.CurrentMap.ZoomOut( false );	
		}

		ReplaceArea( skip || fastMenu );
	}

	/// <summary>
	/// With open true, refreshes the selected button and highlights its newest dungeon; in every
	/// case the list is laid out again.
	/// </summary>
	public void PlayNewDungeon(bool open)
	{
		for ( int i=areaButtons.Length - 1; i >=0 ; --i )
		{
			if ( areaButtons[i] == null )
				continue;
		
			if ( areaButtons[i].Id != selected )
				continue;

			if ( open )
			{
				areaButtons[i].Refresh(true);
				areaButtons[i].HighlightLastDungeon();
			}
		}
		
		ReplaceArea(false);
	}

	public void PlayNewAreaStory()
	{
		for ( int i=areaButtons.Length - 1; i >=0 ; --i )
		{
			if ( areaButtons[i] == null )
				continue;
			
			if ( areaButtons[i].Id == selected ) {
				areaButtons[i].PlayStory();
			}
		}
	}

	public void PlayNewAreaAfterStory()
	{
		for ( int i=areaButtons.Length - 1; i >=0 ; --i )
		{
			if ( areaButtons[i] == null )
				continue;
			
			if ( areaButtons[i].Id == selected ) {
				areaButtons[i].HighlightLastDungeon();
			}
		}
	}

	/// <summary>
	/// Stacks the buttons top-down by their Height: ascending slot order in event mode and
	/// descending in story mode, so the highest story area sits on top. Heights 140 and 200 give
	/// positions 0 and -140 and a total of 340, so the collider becomes 340 tall and is centred at
	/// y -170.
	/// </summary>
	public void ReplaceArea(bool skip = false)
	{
		int totalHeight = 0;

		if (Worldmap.Mode == WorldmapMode.Event) {
			for (int i = 0; i < areaButtons.Length; i++) {
				if (areaButtons [i] == null)
					continue;

				areaButtons [i].MoveTo (-totalHeight, skip);
				totalHeight += areaButtons [i].Height;
			}
		} else {
			for (int i = areaButtons.Length - 1; i >= 0; i--) {
				if (areaButtons [i] == null)
					continue;

				areaButtons [i].MoveTo (-totalHeight, skip);
				totalHeight += areaButtons [i].Height;
			}
		}
		
		ScrollviewPanel.size = new Vector3(ScrollviewPanel.size.x, totalHeight, ScrollviewPanel.size.z);
		ScrollviewPanel.center = new Vector3(0, totalHeight / -2f, 0);

		UISprite container = ScrollviewPanel.GetComponentInParent<UISprite>();

		DG.Tweening.Sequence seq;

		Vector2 localSize = container.localSize;
		localSize.Set(container.localSize.x, totalHeight);

		UIScrollView scroll = this.ScrollviewPanel.GetComponentInParent<UIScrollView>();
		seq = DOTween.Sequence();

		// Scrollbars refresh every 0.05 s: eight times when animated, so they follow buttons that
		// are still moving, and once when skip is set.
		seq.AppendInterval(0.05f)
			.AppendCallback (() => {
				scroll.UpdateScrollbars (true);
			   }
			);
		
		seq.SetLoops(skip ? 1 : 8);
	}

	/// <summary>
	/// Runs only after ShowEvents. Every 90 seconds it revisits unlocked event buttons whose area
	/// has an UnlockTime; adding 90 keeps the period even when a frame overshoots. An area that is
	/// no longer open triggers a forced reload of user data, and its button is redrawn afterwards.
	/// Open ones are redrawn at once and the list is laid out again.
	/// </summary>
	void Update()
	{
		if ( !refresh )
			return;

		countdown -= Time.deltaTime;
		if ( countdown > 0 )
			return;

		countdown += 90.0f;

		bool updated = false;

		for (int i=UserData.Instance.Event.EventAreas.Count - 1 ; i>=0 ; --i) 
		{
			if ( areaButtons[i] == null )
				continue;

			UserData.EventArea event_data = UserData.Instance.Event.EventAreas [i];
			Master.AreaData area = StageDataManager.Instance.areaDataDict [event_data.AreaId];
		
			if ( !areaButtons[i].IsUnlocked )
				continue;

			if ( area.UnlockTime <= 0 )
				continue;

			if (!event_data.IsOpen) {

				HomeManager.instance.UpdateUserAllForce ( () => {

					// The slot is looked up again after the reload, by area Id.
					int no = GetButtonAreaNo(area.Id);
					ShowEvent (event_data, area, no);
				});
				
			} else {

				ShowEvent (event_data, area, i);
				updated = true;
			}
		}

		if (updated) {
			this.ReplaceArea( true );
		}
	}

	private float countdown = 90.0f;

	/// <summary>
	/// Unlocking event area
	/// </summary>

	private void ClickLockedArea(UserData.EventArea eventArea)
	{
		// Compares the owned count of the unlock stack item with the required number. With enough
		// items a confirmation appears and answer 0 unlocks; otherwise answer 0 closes the dialogs
		// and then opens the shop. The button sound plays at once in both cases.
		Master.AreaData area = StageDataManager.Instance.areaDataDict [eventArea.AreaId];
		UserData.StackItem stack = UserData.Instance.FindStackItemById (area.UnlockStackItemId);
		
		
		if(stack.Num >= area.UnlockStackItemNum)
		{	
			CommonDialog.Instance.Open2
			(
				StringManager.T ("System:DUNGEON_USE_TICKET_CONFIRM_TITLE"),
				StringManager.T ("System:DUNGEON_USE_TICKET_CONFIRM", stack.Name, area.UnlockStackItemNum, area.Name, area.UnlockTime),
				(n) => {
					
					if (n == 0) {
						UnlockEvent(area);
					}
				},
				StringManager.T ("System:YES"),
				StringManager.T ("System:NO"),
				null
				);
		}else{

			CommonDialog.Instance.Open2
				(
					StringManager.T ("System:DUNGEON_USE_TICKET_NOT_ENOUGH_TICKET_TITLE"),
					StringManager.T ("System:DUNGEON_USE_TICKET_NOT_ENOUGH_TICKET", stack.Name, area.UnlockStackItemNum),
					(n) => {
					if (n == 0) {

						//　Openshop
						Debug.Log("Should Open Shop");
						
						HomeManager.instance.CloseDialogSequence()
							.OnComplete(()=>{HomeManager.instance.OpenItemInShop();});
						
					}
				},
				StringManager.T ("System:YES"),
				StringManager.T ("System:NO"),
				null
				);
		}
		
		SoundManager.PlaySE ("button_on");
	}

	private void UnlockEvent(Master.AreaData area)
	{
		// Records an analytics event, then asks the server to unlock the area. On the response it
		// shows a result dialog and reloads user data, and only then redraws the button and
		// selects the area.
		string category="dungeon";
		string action="unlock";
		int param=area.Id;
		FiveRocksUnity.FiveRocks.TrackEvent(category, action, param.ToString(), string.Empty, -1);
		WebApiManager.instance.Request
			( "game/unlock_area", 
			  new JObject{
			             	{ "area_id",   area.Id }
			  },
			  res =>
			  {
				UserData.StackItem stack = UserData.Instance.FindStackItemById (area.UnlockStackItemId);
				
		  		CommonDialog.Instance.Open( 
					StringManager.T ("System:DUNGEON_TICKET_USED_TITLE"),
					StringManager.T ("System:DUNGEON_TICKET_USED", stack.Name, area.Name),
					null,"DEFAULT_CLOSE");
			  	
				SoundManager.PlaySE("equipItem");
	
			  	HomeManager.instance.UpdateUserAllForce (() => {
			  		UserData.EventArea newData = GetEventArea(area.Id);
			  		int no = GetButtonAreaNo(area.Id);
			  		ShowEvent (newData, area, no);
			  		SelectArea(area.Id);
			  	});
			});
	}
}
