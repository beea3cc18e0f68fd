/*
 * Fills a stamina-shortage dialog with localized text once, when it starts. The emerald and
 * stack-item recovery labels change their wording and font size depending on whether the user
 * holds any. When no items are held, the item button also loses its click handlers. If the
 * "NotEnoughStamina" placement is available, the watch-movie button is shown. The background then
 * grows, with the upper elements moved up and the close button moved down to make room. Nothing is
 * refreshed afterwards, so the counts reflect the moment the dialog started.
 */
using UnityEngine;
using RenriRia.CS;

public class StaminaPotionDispManager : MonoBehaviour
{
	public UISprite	BackGround;					// 背景
	public UILabel	DialogTitle; 				// タイトル 
	public UILabel	DialogText;					// テキスト

	public UILabel UseEmerald;					// エメラルドを使用回復のラベル
	public UIButton UseEmeraldCommand;			// エメラルド回復選択用コマンド

	public UISprite Item;						// アイテム
	public UILabel ItemNum;						// アイテムの所持数
	public UILabel UseItem;						// アイテムを使用回復のラベル
	public UIButton UseItemCommand;				// アイテム回復

	public UIButton	WatchMovieButton;
	public UILabel	WatchMovie;

	public UIButton	CloseButoon;
	public UILabel	Close;

	// エメラルド交換屋のアイテムから決め打ち
	private readonly int stack_item_id = 2002;

	// Use this for initialization
	void Start ()
	{
		// Setup runs only here, so labels stay as they were if emerald or item counts change while
		// the dialog is open.
		SetComponent();
	}

	void Update()
	{

	}

	// それぞれのコンポーネントの設定
	private void SetComponent()
	{
		// タイトル設定
		DialogTitle.text = StringManager.T("System:NOT_ENOUGH_STAMINA_TITLE");
		// テキスト設定
		DialogText.text = StringManager.T("System:ASK_RECOVERY_STAMINA");

		// エメラルドを使った回復ボタン
		SetUseEmeraldLabel();
		// アイテムを使った回復ボタン
		SetUseItemLabel();

		Close.text = StringManager.T("System:CLOSE");

		// 動画視聴で回復ボタン
		SetRecoveryByWatchMovieButton();
	}

	// この装置を使ってエメラルド回復ボタンの設置
	// エメラルドを持っておらずに回復の選択肢は選らばせない
	private void SetUseEmeraldLabel()
	{
		// Zero emeralds gets font size 24 with the NO_ITEM message; any other value gets 32 and
		// the recovery prompt. Unlike the item button, the emerald command's handlers are left
		// untouched.
		if ( UserData.Instance.Emerald == 0 )
		{
			UseEmerald.fontSize = 24;	
			UseEmerald.text = StringManager.T( "System:NO_ITEM", StringManager.T("System:EMERALD"));			
		}
		else
		{
			UseEmerald.fontSize = 32;				
			UseEmerald.text = StringManager.T("System:RECOVERY_STAMINA_BY_ITEM", StringManager.T("System:EMERALD"));
		}
	}

	// この装置を使ってアイテム回復ボタンの設置
	// アイテムを持っておらずに回復の選択肢は選らばせない
	private void SetUseItemLabel()
	{
		// The template is needed in both branches for its name; the user's stack is null when the
		// item was never held, which counts as 0.
		Master.StackItemTemplate	template = Master.StackItemTemplate.Dict.Get( stack_item_id );
		UserData.StackItem			stack_item = UserData.Instance.StackItems.Get( stack_item_id );
		int itemnum = stack_item == null ? 0 : stack_item.Num;

		if ( itemnum == 0 )
		{
			UseItem.fontSize = 24;
			UseItem.text 	 = StringManager.T( "System:NO_ITEM", template.Name.Replace("50", string.Empty));
			// Clearing onClick removes every handler, so pressing the item button does nothing
			// while the count is zero.
			UseItemCommand.onClick.Clear();
		}	
		else
		{
			UseItem.fontSize = 32;
			UseItem.text 	 = StringManager.T("System:RECOVERY_STAMINA_BY_ITEM", template.Name.Replace("50", string.Empty));
		}

		// The count is always shown, for example "×3", or "×0" when none are held.
		ItemNum.text = "×" + itemnum;
	}

	/// <summary>
	/// When shown, the background grows by 120 in Relocation, and every upper element rises by 60
	/// while the close button drops by 60, splitting the extra height evenly above and below.
	/// </summary>
	private void SetRecoveryByWatchMovieButton()
	{
		if ( !FiveRocksUnity.PlacementManager.IsAvailable("NotEnoughStamina") )
		{
			// Returning here leaves the watch-movie button in its scene-set active state and the
			// layout unchanged.
			return;
		}

		// ラベル設定
		WatchMovie.text = StringManager.T( "System:RECOVERY_STAMINA_BY_WATCH_MOVIE" );

		// ボタンを有効に
		WatchMovieButton.gameObject.SetActive( true );

		// ずらす
		Relocation();
	}

	// 動画を見る用にすべての文字を上下へずらす
	private void Relocation()
	{
		// 大きくする量
		const int Height = 120;

		// 背景を大きくする
		BackGround.height += Height;

		// 上部をずらす
		// 下部に動画で回復を設置する
		SetPosition( DialogTitle, Height / 2f );
		
		// 上部の位置を動かす
		SetPosition( DialogText, Height / 2f );

		// エメラルドを使って回復
		SetPosition( UseEmeraldCommand, Height / 2f  );

		// アイテムを使って回復する
		SetPosition( UseItemCommand,  Height / 2f );

		// 閉じる
		SetPosition( CloseButoon, -Height / 2f );
	}

	/// <summary>
	/// Adds to the current local y rather than setting it, so each call shifts the target again.
	/// </summary>
	private void SetPosition( MonoBehaviour target, float y )
	{
		Vector3 pos = target.transform.localPosition;
		pos.y += y;

		target.transform.localPosition = pos;
	}
}
