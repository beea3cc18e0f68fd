/*
 * Plays the result animation after an armament merge, comparing the armament before and after.
 * OnFrameStart reads the mode from the "mode" URL parameter and takes the armaments from the
 * frame's Option, or from built-in samples when "debug" is present. It then loads the large icon
 * atlases and calls Redraw, which builds one row per ability slot into abilityInfoObjects.
 * OnFrameActivate locks the screen and runs the animation coroutine for the mode, which looks up
 * rows by the same slot index as AbilitiesWithEmpty. While the screen is locked, a tap raises
 * Time.timeScale to 2.5, and unlocking restores it to 1.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class ArmamentMergeEffectManager : FrameWindowBase
{
	public GameObject background;
	public UILabel afterName;
	public UILabel afterStatus;
	public UISprite largeIcon;
	public UISprite mergeLargeIcon;
	
	public PoolBehavior AbilityBase;
	[NonSerialized] public GameObject abilityInfoList;

	public Armament item;
	public Armament afterItem;
	public Armament mergeItem;
	public int appendAbilityIndex;
	public List<GameObject> abilityInfoObjects = new List<GameObject>();
    public ArmamentDescManager armDesc;
	public PoolBehavior normalAbilityBase;
	public PoolBehavior nativeAbilityBase;
	public PoolBehavior noneAbilityBase;
	public PoolBehavior blankAbilityBase;
	public PoolBehavior sealedAbilityBase;

	// 限界突破/統合強化/能力スロットの別
	public enum Mode
	{
		MergeAbility,
		Powerup,
		AppendAbility
	}
	public class Option
	{
		public Armament Item;
		public Armament AfterItem;
		public Armament MergeItem;
		public int AppendAbilityIndex;
	}
	Mode mode;
	Option option;
	bool isDebug = false;
	bool isFail = false;

	override public IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		// Parsing ignores case, so the "powerup" value sent by the list screen and the default
		// "mergeability" both match. A value naming no Mode member makes Enum.Parse throw.
		mode = (Mode) Enum.Parse(typeof(Mode), opt.urlParam.Get("mode", "mergeability"), true);
		isDebug = opt.urlParam.ContainsKey("debug");
		// isFail is only read in the debug branch, where it makes the after state match the before
		// state so the fail clips play.
		isFail = opt.urlParam.ContainsKey("fail");
		Option param;

		if(isDebug) {
			// The debug samples give slots 0 and 1 a one-level gain (3→4, 4→5), while slot 2 stays
			// at 5.
			item = new Armament(){ArmId = 11, SlotNum = 2, FixedAttack = 10, Level = 2,
				                  SoulId0 = 1, SoulLevel0 = 3,
				                  SoulId1 = 2, SoulLevel1 = 4,
				                  SoulId2 = 3, SoulLevel2 = 5};
			afterItem = new Armament(){ArmId = 11, SlotNum = 2, FixedAttack = 10, Level = 2,
				                       SoulId0 = 1, SoulLevel0 = 4,
				                       SoulId1 = 2, SoulLevel1 = 5,
				                       SoulId2 = 3, SoulLevel2 = 5};
			mergeItem = new Armament(){ArmId = 21};
			switch(mode) {
			case Mode.MergeAbility:
				if(isFail) {
					afterItem.SoulId2 = 3;
					afterItem.SoulLevel2 = 5;
				}
				break;
			case Mode.AppendAbility:
				item.SoulId2 = 0; // 能力枠開放
				item.SoulLevel2 = 1;
				// Slot index 2 is the one cleared just above, so AnimateAppendAbility animates
				// that slot.
				appendAbilityIndex = 2;
				if(isFail) {
					afterItem.SoulId2 = 0;
					afterItem.SoulLevel2 = 1;
				}
				break;
			case Mode.Powerup:
				afterItem.Level = afterItem.MaxLevel; // 限界突破
				if(isFail) {
					afterItem.Level = 2;
				}
				break;
			}
		}
		else {
			// The cast throws unless the caller put an ArmamentMergeEffectManager.Option in
			// opt.Param. MergeItem may be null, and then only one atlas is loaded.
			param = (Option)opt.Param;
			item = param.Item;
			afterItem = param.AfterItem;
			mergeItem = param.MergeItem;
			appendAbilityIndex = param.AppendAbilityIndex;
		}

		// The description must stay still until AnimatePowerup plays its powerup or fail clip on
		// it.
		armDesc.GetComponent<Animation>().playAutomatically = false;
		// 画像はあらかじめロードしておく必要がある
		var req = ResourceCache
			.LoadAndRefCountAsComponent<UIAtlas>(string.Format("ArmLarge{0:D4}Atlas", item.Template.ImageId), gameObject)
			.Do(atlasObj => {
				// The atlas name pads ImageId to four digits: for example, ImageId 7 loads
				// "ArmLarge0007Atlas". Its reference count is tied to this gameObject.
				largeIcon.atlas = atlasObj.GetComponent<UIAtlas>();
				largeIcon.spriteName = "armlarge";
			});
		if (mergeItem != null)
		{
			// SelectMany starts the second load only after the first has finished, so both icons
			// are assigned before Redraw runs.
			req = req.SelectMany(_ => ResourceCache.LoadAndRefCountAsComponent<UIAtlas>(
					string.Format("ArmLarge{0:D4}Atlas", mergeItem.Template.ImageId), gameObject))
				.Do(atlas =>
				{
					mergeLargeIcon.atlas = atlas;
					mergeLargeIcon.spriteName = "armlarge";
				});
		}
		// Redraw runs only after the atlases are assigned, so the rows exist before any Animate*
		// method indexes abilityInfoObjects.
		return req.Do(_ => Redraw()).AsUnitObservable();
	}

	override public IObservable<Unit> OnFrameActivate()
	{
		// Every Mode value has a case below, so obs is always set once the switch ends.
		IObservable<Unit> obs = null;

		switch(mode) {
		case Mode.MergeAbility:
			obs = AnimateMergeAbility().ToObservable();
			break;
		case Mode.AppendAbility:
			obs = AnimateAppendAbility().ToObservable();
			break;
		case Mode.Powerup:
			obs = AnimatePowerup().ToObservable();
			break;
		}
		// The lock is applied one frame later, and the coroutine is subscribed only after it.
		// UnlockScreen runs when the coroutine observable emits as it ends. The frame returns at
		// once without waiting.
		Observable.ReturnUnit().DelayFrame(1).Do(_ => {
				WindowManager.LockScreen(new WindowManager.LockScreenOption(){OnClick = () => Time.timeScale = 2.5f, OnUnlock = () => Time.timeScale = 1});
			}).SelectMany(obs).Subscribe(_ => WindowManager.UnlockScreen());
		return Observable.Return(Unit.Default);
	}

	public void Redraw()
	{
		if (item != null) {
			armDesc.item = item;
			afterName.text = afterItem.GetNameWithLevel();
			afterStatus.text = afterItem.StatusStr;

			// This removes the rows of an earlier Redraw before new ones are built.
			foreach (GameObject gameObj in abilityInfoObjects) {
				UnityEngine.Object.Destroy(gameObj);
			}

			// The four entries are all zero, so every row gets a rate of 0. They are indexed by
			// slot, like abilitiesAfter, which must be at least as long as abilities.
			float[] levelUpRate = new float[4];
			Ability[] abilities = item.AbilitiesWithEmpty;
			Ability[] abilitiesAfter = afterItem.AbilitiesWithEmpty;
			// Rows step down 70 units from -65: slot 0 sits at -65, slot 1 at -135 and slot 2 at
			// -205.
			int offsetY = -65;
			int index = 0;
			foreach (Ability ability in abilities) {
				GameObject abilityInfo = CreateAbilityInfo(ability, abilitiesAfter[index], levelUpRate[index]);
				abilityInfoObjects.Add(abilityInfo);
				// Passing false keeps local coordinates, so the localPosition set next is relative
				// to background.
				abilityInfo.transform.SetParent(background.transform, false);
				abilityInfo.transform.localPosition = new Vector3(0, offsetY);
				abilityInfo.SetActive(true);
				offsetY -= 70;

				++index;
			}
		}
	}

	public GameObject CreateAbilityInfo(Ability ability, Ability after, float levelUpRate) {
		GameObject generated;
		// The checks run in priority order. An ability with several flags gets the first matching
		// template, for example sealed before blank.
		if (ability.IsSealed) {
			generated = sealedAbilityBase.Create();
		} else if (ability.IsBlank) {
			generated = blankAbilityBase.Create();
		} else if (ability.IsNative) {
			generated = nativeAbilityBase.Create();
		} else if (ability.IsNone) {
			generated = noneAbilityBase.Create();
		} else {
			generated = normalAbilityBase.Create();
		}

		// Rows must not animate when created, since the Animate* methods play named clips on them
		// later.
		Animation anim = generated.GetComponent<Animation>();
		if (anim != null) {
			anim.playAutomatically = false;
		}

		// An empty slot takes its name from the after ability, so an appended slot shows its new
		// ability. If both are empty, the labels keep their prefab text.
		Ability abilityWithValue = ability.IsEmpty ? after : ability;
		if (!abilityWithValue.IsEmpty) {
			UILabel nameLabel = generated.FindByName<UILabel>("NameLabel");
			UILabel levelLabel = generated.FindByName<UILabel>("LevelLabel");
			UILabel levelAfterLabel = generated.FindByName<UILabel>("Label(LevelAfter)");
			UILabel fullLabel = generated.FindByName<UILabel>("Label(LevelMax)");
			UILabel beforeLabel = generated.FindByName<UILabel>("Label(LevelBefore)");

			if (nameLabel != null) {
				nameLabel.text = abilityWithValue.Name;
			}
			if (levelLabel != null) {
				// Below max the label reads level/max, for example Level 3 with MaxLevel 5 gives
				// "3/5". At max it shows the localized max text before "/5".
				if (ability.Level == ability.MaxLevel) {
					levelLabel.text = StringManager.T("System:ABILITY_LEVEL_MAX") + "/" + ability.MaxLevel;
				} else {
					levelLabel.text = string.Empty + ability.Level + "/" + ability.MaxLevel;
				}
			}
			// Only Label(LevelAfter) is checked. The prefab that has it must also contain
			// Label(LevelMax) and Label(LevelBefore).
			if (levelAfterLabel != null) {
				levelAfterLabel.text = string.Empty + after.Level;
				fullLabel.text = string.Empty + after.MaxLevel;
				beforeLabel.text = string.Empty + ability.Level;
			}
		}

		return generated;
	}

	public IEnumerator AnimateMergeAbility() {
		// The whole-window clip finishes, then a half-second pause follows before any per-slot
		// clip.
		GetComponent<Animation>().Play("Animation(ArmamentMergeAbility)");
		yield return GetComponent<AnimationExtension>().Finished().StartAsCoroutine();
		yield return new WaitForSeconds(0.5f);

		Ability[] abilities = item.AbilitiesWithEmpty;
		Ability[] abilitiesAfter = afterItem.AbilitiesWithEmpty;
		int idx = 0;
		foreach (Ability ability in abilities) {
			// Each slot's clip is awaited before the next one starts, so rows animate one after
			// another.
			if (!ability.IsEmpty && ability.Level <= ability.MaxLevel) {
				Animation anim = abilityInfoObjects[idx].GetComponent<Animation>();
				AnimationExtension animEx = abilityInfoObjects[idx].GetComponent<AnimationExtension>();
				// An unchanged level counts as a failure. In the debug data, slots 0 and 1 (3→4,
				// 4→5) play Levelup and slot 2 (5→5) plays LevelupFail.
				if (ability.Level == abilitiesAfter[idx].Level) {
					anim.Play("Animation(ArmAbilityLevelupFail)");
				} else {
					anim.Play("Animation(ArmAbilityLevelup)");
				}
				yield return animEx.Finished().StartAsCoroutine();
			}
			++idx;
		}

		// Search includes inactive children (true), so the sprite named Sprite(AbilityLevelup) in
		// every row is resized around its center with the fixed values 112 and 64.
		UISprite[] sprites = abilityInfoObjects
			.SelectMany(x => x.GetComponentsInChildren<UISprite>(true))
				.ToArray();
		foreach (UISprite spr in sprites) {
			if (spr.name == "Sprite(AbilityLevelup)") {
				NGUIMath.ResizeWidget(spr, UIWidget.Pivot.Center,
					112, 64, 112, 64);
			}
		}
	}

	public IEnumerator  AnimateAppendAbility() {
		GetComponent<Animation>().Play("Animation(ArmamentMergeAbilityAppend)");
		yield return GetComponent<AnimationExtension>().Finished().StartAsCoroutine();
		yield return new WaitForSeconds(0.5f);

		Ability[] abilities = item.AbilitiesWithEmpty;
		Ability[] abilitiesAfter = afterItem.AbilitiesWithEmpty;
		int idx = 0;
		foreach (Ability ability in abilities) {
			// Only the row at appendAbilityIndex animates. It fails when the after slot is still
			// empty.
			if (idx == appendAbilityIndex) {
				Animation anim = abilityInfoObjects[idx].GetComponent<Animation>();
				AnimationExtension animEx = abilityInfoObjects[idx].GetComponent<AnimationExtension>();
				if (abilitiesAfter[idx].IsEmpty) {
					anim.Play("Animation(ArmAbilityAppendFail)");
				} else {
					anim.Play("Animation(ArmAbilityAppend)");
				}
				yield return animEx.Finished().StartAsCoroutine();
			}
			++idx;
		}
	}
	
	public IEnumerator AnimatePowerup() {
		GetComponent<Animation>().Play("Animation(ArmamentMerge)");
		yield return GetComponent<AnimationExtension>().Finished().StartAsCoroutine();
		// Equal before and after levels count as a failed powerup.
		if (item.Level == afterItem.Level) {
			armDesc.GetComponent<Animation>().Play("Animation(ArmPowerupFail)");
		} else {
			armDesc.GetComponent<Animation>().Play("Animation(ArmPowerup)");
		}
		yield return armDesc.GetComponent<AnimationExtension>().Finished().StartAsCoroutine();

		// This is true only when the item was below its MaxLevel and the after level reaches it.
		// With MaxLevel 10, 9→10 is true, 10→10 is false and 5→7 is false.
		bool reachMaxLevel = item.Level < item.MaxLevel && !(afterItem.Level < item.MaxLevel);
		if (reachMaxLevel) {
			Ability[] abilities = item.AbilitiesWithEmpty;
			int idx = 0;
			foreach (Ability ability in abilities) {
				// On reaching max level, every sealed slot plays the unseal clip in slot order.
				if (ability.IsSealed) {
					Animation anim = abilityInfoObjects[idx].GetComponent<Animation>();
					AnimationExtension animEx = abilityInfoObjects[idx].GetComponent<AnimationExtension>();
					anim.Play("Animation(ArmAbilityUnseal)");
					yield return animEx.Finished().StartAsCoroutine();
				}
				++idx;
			}
		}

		yield break;
	}

	public void OnCloseClick()
	{
		SoundManager.PlaySE("cancel");
		WindowManager.PopFrame();
	}
}
