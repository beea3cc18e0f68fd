/*
 * Plays story content on the home screen. Numbered stories and event stories read sequential
 * localized strings into the fairy dialog until the first missing key, then play it. MakeStory
 * prefers a script function and otherwise instantiates a prefab as a child of this object.
 * DestroyChild removes those children and reopens either the belt dialog or area select. The story
 * list object is toggled together with the home back button.
 */
using UnityEngine;

public class StoryManager : MonoSingleton<StoryManager>
{
	public FairyDialogManager fairyDialog;
	public GameObject objectStroyList;

	void Start () {}

	void Update () {}

	//--------------------------------------------------------

	// エリアストーリー1〜10
	public void PlayStoryByButton()
	{
		string button_name = UIButton.current.name;
		// The last two characters of the clicked button's name are the stage number, so a name
		// ending in "05" plays stage 5; non-digit endings make int.Parse throw.
		int number = int.Parse(button_name.Substring(button_name.Length - 2, 2));
		PlayStory( number );
	}
	public void PlayStory( int stage_no )
	{
		fairyDialog.IsTutorial = true;	// 戦闘開始直前のチュートリアル説明かどうか
		//アイテムダイアログ初期化
		fairyDialog.ClearMessage();

		// メッセージを配列として設定する
		for( int i = 1; i < 100; i++ )
		{
			// Keys pad the index to two digits: stage 5 with i=3 gives "Story:S0503", and stage 12
			// gives "Story:S01203". The loop stops at the first null or empty string, so lines
			// must be numbered contiguously from 01, with at most 99.
			string message = StringManager.GetString("Story:S0" + stage_no + ( i < 10 ? "0" : string.Empty ) + i ); 
			if( message != null && message  != string.Empty )
			{
				fairyDialog.AddMessage( message );
			}
			else
			{
				break;
			}
		}
		//フェアリーダイアログを表示
		fairyDialog.Play( true, true, true, true, false, true );
	}

	//--------------------------------------------------------

	// イベントストーリー
	public void PlayEventStoryByButton()
	{
		PlayEventStory( 1001 );
	}

	//--------------------------------------------------------

	// イベントストーリー
	public void PlayEventStory( int event_id )
	{
		fairyDialog.IsTutorial = false;	// 戦闘開始直前のチュートリアル説明かどうか

		//アイテムダイアログ初期化
		fairyDialog.ClearMessage();

		// メッセージを配列として設定する
		for( int i = 1; i < 100; i++ )
		{
			// With event id 1001 and i=12 the key is "Story:SE100112"; the same contiguous
			// numbering rule applies.
			string message = StringManager.GetString("Story:SE" + event_id + ( i < 10 ? "0" : string.Empty ) + i ); 
			if( message != null && message  != string.Empty )
			{
				fairyDialog.AddMessage( message );
			}
			else
			{
				break;
			}
		}
		//フェアリーダイアログを表示
		fairyDialog.Play( true, true, true, true, false, true );
	}

	//--------------------------------------------------------

	// 指定ストーリーはあるか
	public bool Exists( string story_name )
	{
		// Substring(3) drops the first three characters of the name, so names shorter than three
		// characters throw here and in MakeStory.
		string key = "Story." + story_name.Substring(3);
		if( ScriptMachine.Instance.HasFunction( key ) )
		{
			return true;	// スクリプトあり
		}
		return false;
	}

	// 指定ストーリーを再生する
	public bool MakeStory( string story_name, System.Action callback = null )
	{
		// スクリプトが有れば最優先
		string key = "Story." + story_name.Substring(3);
		if( ScriptMachine.Instance.HasFunction( key ) )
		{
			ScriptMachine.Instance.ExecuteThread( key, null, callback );
			return true; // スクリプト実行
		}

		// マップチップストーリー(Actorは利用しない)
		string message = StringManager.GetString(story_name); 
		// Order: script function first; otherwise a prefab named after the suffix when no string
		// exists, or the generic StoryObject prefab when one does. The result is false only when
		// the needed prefab fails to load.
		if( string.IsNullOrEmpty( message ) )
		{
			GameObject root = (GameObject)Resources.Load("Story/StoryObject" + story_name.Substring(3));
			if( root != null )
			{
				GameObject work = (GameObject)Instantiate(root);
				// Parenting to this object lets DestroyChild find it later; position and scale are
				// reset after reparenting.
				work.transform.parent = this.transform;
				work.transform.localPosition = Vector3.zero;
				work.transform.localScale = Vector3.one;
				work.SetActive(true);
				return true;
			}
		}
		else
		{
			// The literal "EMPTY" counts as handled, reporting success without creating anything.
			if( message == "EMPTY" )
			{
				// 文字列だけどストーリー何も再生しない
				return true;
			}

			GameObject root = (GameObject)Resources.Load("Story/StoryObject");
			if( root != null )
			{
				GameObject work = (GameObject)Instantiate(root);
				work.transform.parent = this.transform;
				work.transform.localPosition = Vector3.zero;
				work.transform.localScale = Vector3.one;
				work.SetActive(true);
				return true;
			}
		}
		return false;
	}


	//--------------------------------------------------------
	// ストーリーオブジェクトを削除する
	public void DestroyChild()
	{
		foreach (Transform child in this.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
		// Destroy takes effect at the end of the frame, so children still exist here.
		// HomeManager's isDispDungeonStory flag picks which screen reopens.
		if (HomeManager.instance.isDispDungeonStory) HomeManager.instance.OpenBeltDialog();
		else HomeManager.instance.OpenAreaSelect(false);
	}

	// ストーリーオブジェクトを削除する
	public void DestroyChildOnly()
	{
		foreach (Transform child in this.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	//--------------------------------------------------------

	// 読んだことのあるストーリーリストを開く
	public void OpenStoryList()
	{
		SoundManager.PlaySE( "button_home" );
		// The back button stays shown while the list is open, until CloseStoryList hides it.
		HomeManager.instance.SetBackButton(true);
		objectStroyList.SetActive(true);
	}

	// ストーリーリストを閉じる
	public void CloseStoryList()
	{
		HomeManager.instance.SetBackButton(false);
		objectStroyList.SetActive(false);		
	}
}
