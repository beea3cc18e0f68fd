/*
 * Builds DOTween sequences for moving into and out of the gacha panel, locking the screen while
 * each runs. AnimateOut, from Home, NewQuest or PanelGacha, calls Transit. Transit copies the home
 * altar sprite, picks the new altar sprite from the GachaList timetable entry, and plays the enter
 * or exit clip with Hill moves. AnimateIn either fades the panel and altar proxy toward PanelGacha
 * or runs Hill.Appear. On completion it rewinds both clips, unlocks the screen and deactivates
 * this object.
 */
using UnityEngine;
using DG.Tweening;
using RenriRia.CS;
using System.Collections.Generic;

public class SummonTransition : PanelTransition, IPanelAnimation
{
    public UIPanel Home;

	public UIPanel Panel;

	public Animation Animation;

	public string DefaultAltarId;
	public string LastAltarId;
	public UISprite HomeAltarPremium;
	public UISprite HomeAltarNormal;

	public UISprite SpriteAltarOld;
	public UISprite SpriteAltarNew;
	public UISprite SpriteAltarProxy;

	public override Tween AnimateIn(HomePanel src, HomePanel dst, bool skip = false)
	{
		// The lock set here is released only in the OnComplete callback below.
		HomeManager.instance.panelManager.LockScreen(this);

		// ガチャ画面に入る場合には揺れをしない
		var seq = DOTween.Sequence();
		// A null dst falls to the else branch and is passed to Hill.Appear.
		if(dst != null && dst.Name == "PanelGacha")
		{
			// 暗転
			seq.Append(DOTween.To(() => Panel.alpha,
					 	  x => Panel.alpha = x,
						  0,
						  0.2f
						 )
					   );

			// 祭殿表示
			seq.PrependCallback( () => {
					// Prepended, so this runs at time zero, before the panel fade appended above.
					SpriteAltarProxy.alpha = 1;
					SpriteAltarProxy.gameObject.SetActive(true);
				});

			// ぬける
			seq.Append(
				Hill.Appear(
					HillMode.BackButton,
					false
					)
				);

			// 祭殿フェードアウト
			seq.Join(
				DOTween.To(() => SpriteAltarProxy.alpha,
						 	  x => SpriteAltarProxy.alpha = x,
						  0,
						  0.2f
						 )
				);

			// ガチャ音を鳴らす
			var subSequence = DOTween.Sequence();
			// Join starts this with the last appended step. In the gacha branch the panel fades
			// over 0–0.2 s, Hill and the altar fade start at 0.2 s, and the sound plays at 0.4 s.
			subSequence.AppendInterval(0.2f);
			subSequence.AppendCallback(() => {	SoundManager.PlaySE("dungeonIn");	});
			seq.Join(subSequence);

			// 祭殿非表示
			seq.AppendCallback(
				() => {
					SpriteAltarProxy.gameObject.SetActive(false);
				});
		}
		else
		{
			// 揺れ遷移
			seq.Append(
				Hill.Appear(
					dst
				)
			);
			// ガチャ音を鳴らす
			var subSequence = DOTween.Sequence();
			subSequence.AppendInterval(0.2f);
			subSequence.AppendCallback(() => {	SoundManager.PlaySE("dungeonIn");	});
			seq.Join(subSequence);
		}

		// A final 0.2 s pause runs before OnComplete.
		seq.AppendInterval(0.2f);

		// 数秒後にアニメーションを終了させる
		seq.OnComplete(() =>
		{
			Animation.Stop();
			// Both clips are rewound so the next Transit starts them from the beginning.
			Animation.Rewind("AnimationGachaTransition");
			Animation.Rewind("AnimationGachaTransitionExit");

			HomeManager.instance.panelManager.UnlockScreen(this);

			// 完了したら非表示にしておく(継続登場できなくなるけど回避できず)
			gameObject.SetActive(false);
		});
		return seq;
	}

	public override Tween AnimateOut(HomePanel src, HomePanel dst, bool skip = false)
	{
		// With src null, the screen is unlocked straight away and the empty sequence is returned.
		HomeManager.instance.panelManager.LockScreen(this);
	
		var seq = DOTween.Sequence();
	
		// With no source panel the screen is unlocked and the empty sequence is returned.
		if (src == null)
		{
			HomeManager.instance.panelManager.UnlockScreen(this);
			return seq;
		}

		// Other names add no step, and the unlock still comes only through OnComplete.
		switch (src.Name)
		{
			case "Home":
			case "NewQuest":
				// 遷移アニメーション
				seq.Append(Transit(AnimState.Enter));
				break;
			case "PanelGacha":
				// 遷移アニメーション
				seq.Append(Transit(AnimState.Exit));
				break;
		}

		seq.OnComplete(()=>
		{
			HomeManager.instance.panelManager.UnlockScreen(this);
		});
	
		return seq;
	}

	private void SetAltarSprite()
	{
		// ホーム祭殿を装飾
		if(HomeAltarPremium.isActiveAndEnabled)
		{
			SpriteAltarOld.spriteName = HomeAltarPremium.spriteName;
			SpriteAltarOld.width = HomeAltarPremium.width;
			SpriteAltarOld.height = HomeAltarPremium.height;
		}
		else
		{
			SpriteAltarOld.spriteName = HomeAltarNormal.spriteName;
			SpriteAltarOld.width = HomeAltarNormal.width;
			SpriteAltarOld.height = HomeAltarNormal.height;
		}
		
		var json = UserData.Instance.GetTimeTableContent("GachaList");
		List<string> list = null;
		if (!string.IsNullOrEmpty(json))
		{
			list = JsonUtil.Deserialize<List<string>>(json);
		}
		else
		{
			list = new List<string>();
		}

		// A non-empty GachaList, such as one id, picks "shrine_premium". Null or empty JSON gives
		// an empty list and "shrine_normal".
		SpriteAltarNew.spriteName = list.Count > 0 ? "shrine_premium" : "shrine_normal";
		SpriteAltarProxy.spriteName = SpriteAltarNew.spriteName;

		// Both ids take the same proxy sprite name.
		LastAltarId = SpriteAltarProxy.spriteName;
		DefaultAltarId = SpriteAltarProxy.spriteName;
	}

	private Sequence Transit(AnimState animState)
	{
		gameObject.SetActive(true);

		// The sprites are set when the sequence is built, not when it plays.
		SetAltarSprite();

		var seq = DOTween.Sequence();

		switch (animState)
		{
			case AnimState.Enter:
				// The teleport sound below plays as soon as Transit builds the sequence, not when
				// this step is reached.
				seq.Append(Hill.Disappear(HillMode.Home));

				// 音を鳴らす
				SoundManager.PlaySE("teleport");

				// アニメーションを再生
				seq.AppendCallback(()=>{
						gameObject.SetActive(true);

						// 形状アニメ
						Animation["AnimationGachaTransition"].normalizedTime = 0;
						Animation["AnimationGachaTransition"].speed = 1;
						Animation.Play("AnimationGachaTransition");

						// This nested sequence is not added to seq. It runs on its own, so
						// magicGate sounds 0.35 s after the clip starts.
						var subseq = DOTween.Sequence();
						subseq.AppendInterval(0.35f);
						subseq.AppendCallback(() => {	SoundManager.PlaySE("magicGate");	});
					});
                // The clip length is read at build time, so the sequence ends as the clip
                // finishes.
                seq.AppendInterval(Animation["AnimationGachaTransition"].length);
				break;

			case AnimState.Exit:
				// 祭殿を非表示にしておく
				SpriteAltarProxy.gameObject.SetActive(true);
				// Exit timeline: the proxy fades in over 0–0.2 s and the panel brightens over
				// 0.2–0.4 s. The clip starts at 0.4 s, and Hill hides at 0.8 s.
				SpriteAltarProxy.alpha = 0;

				// 祭殿を表示
				seq.Append(DOTween.To(() => SpriteAltarProxy.alpha,
						 	  x => SpriteAltarProxy.alpha = x,
						  1,
						  0.2f
						 )
					   );
				// 明転
				seq.Append(DOTween.To(() => Panel.alpha,
						 	  x => Panel.alpha = x,
						  1,
						  0.2f
						 )
					   );

				// アニメーションを再生
				seq.AppendCallback(()=>{

						SpriteAltarProxy.alpha = 0;
						SpriteAltarProxy.gameObject.SetActive(false);

						// 形状アニメ
						Animation["AnimationGachaTransitionExit"].normalizedTime = 0;
						Animation["AnimationGachaTransitionExit"].speed = 1;
						Animation.Play("AnimationGachaTransitionExit");
					});
				// 移動遅延
				seq.AppendInterval(0.4f);
				// ホーム表示
				seq.AppendCallback(
					()=>{
						Hill.DisappearInstant(HillMode.Home);
					}
					);
				// 音を鳴らす
				SoundManager.PlaySE("teleport");
				// The teleport sound above also plays at build time.
				break;
		}
			
		return seq;
	}
}
