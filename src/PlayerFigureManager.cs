using System;
using UniRx;
using UnityEngine;

/// <summary>
/// 装備画面のプレイヤーの姿。持っている武器(0)と盾(1)を描く。
/// </summary>
public class PlayerFigureManager : MonoBehaviour
{
	public UISprite[] armSprites = new UISprite[2];

	private int[] imageIds = new int[2];

	/// <summary>
	/// 武器(0)か盾(1)を持たせる。null なら外す。絵を読み終えたら知らせる。
	/// </summary>
	public IObservable<Unit> SetArm(int index, Armament arm)
	{
		UISprite sprite = armSprites[index];
		// A null arm and image id 0 both hide the sprite and complete at once.
		int imageId = arm == null ? 0 : arm.Template.ImageId;
		// Recorded before loading so the callback can tell whether a newer request replaced this
		// one.
		imageIds[index] = imageId;
		if (imageId == 0)
		{
			sprite.gameObject.SetActive(false);
			return Observable.ReturnUnit();
		}
		// "ArmAnimation0007Atlas" のように画像番号4桁
		string fileName = string.Format("ArmAnimation{0:D4}Atlas", imageId);
		return ResourceCache.LoadAndRefCountAsComponent<UIAtlas>(fileName, gameObject).Do(atlas => {
			// 読んでいる間に持ち替えたら古い絵は捨てる
			if (imageIds[index] == imageId)
			{
				sprite.gameObject.SetActive(true);
				sprite.atlas = atlas;
			}
		}).AsUnitObservable();
	}
}
