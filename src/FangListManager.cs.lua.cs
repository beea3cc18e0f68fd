/*
 * Fills a grid with one icon per fang the player holds, rebuilding it each time the object is
 * enabled, and opens or closes the dialog two levels above it. Icons are copies of a sibling
 * template that Awake finds, so Awake has to run before OnEnable builds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;
using static RogueLib.MAP.Spawn.Enemys;

/// <summary>
/// 入手狼の管理
/// </summary>
public class FangListManager : MonoBehaviour
{
	private GameObject baseObject;

	void Awake()
	{
		if( baseObject == null )
		{
			this.baseObject = this.transform.parent.FindChild("SpriteFangBase").gameObject;
		}
	}

	/// <summary>
	/// Updateは毎フレーム呼び出されます。
	/// </summary>
	void Update ()
	{

	}

	/// <summary>
	/// オブジェクトがアクティブになった時に呼び出されるメソッド.
	/// </summary>
	void OnEnable()
	{
		List<DropFangs> dropFangList = PlayerManager.Instance.playerClass.getFangs;
		FiveRocksUnity.FiveRocks.TrackEvent("button", "open_getfanglist", string.Empty, string.Empty, 1);

		//一旦全部消してしまう
		foreach(Transform child in transform)
		{
			// Object.Destroy takes effect at the end of the frame, so the old children are still
			// present while the new icons are added.
			Object.Destroy(child.gameObject);
		}

        int count = 0;
		foreach(DropFangs dropFang in dropFangList)
		{
			AddFangList(dropFang.EnemyId,
                        dropFang.PlusHp + dropFang.PlusAttack + dropFang.PlusDefense,
                        count);
            count++;
		}
	}


	/// <summary>
	/// リストに加える.
	/// </summary>
	public void AddFangList(int card_id, int plus_status, int count)
	{
        // Four columns, 100 px apart: count 5 lands in column 1, row 1, at (100, -100).
        Vector3 pos;
        //狼リストのリアルサイズは100px
        pos = new Vector3( (count % 4)*100,
	                       (count / 4)*-100, 0);


		GameObject obj = GameObject.Instantiate(baseObject) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localPosition = pos;
		obj.transform.localScale = Vector3.one;

        // The icon variant comes from the thousands digit of the id: 12345 gives digit 2, then
        // (2+1)/2 = 1, so the name is "mc_item_fang_r1".
        obj.GetComponent<UISprite>().spriteName
            = "mc_item_fang_r" + ((card_id / 1000 % 10) + 1) / 2;

        if (plus_status > 0)
            obj.transform.FindChild("Sprite(Plus)").gameObject.SetActive(true);

		obj.SetActive(true);
	}


	/// <summary>
	/// ダイアログを開く.
	/// </summary>
	public void OpenDialog()
	{
        SoundManager.PlaySE("button_on");
		this.transform.parent.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// ダイアログを閉じる.
	/// </summary>
	public void CloseDialog()
	{
        SoundManager.PlaySE("button_on");
		this.transform.parent.parent.gameObject.SetActive(false);
	}
}
