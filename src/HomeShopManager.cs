/*
 * Runs the home screen's shop wagon. Start needs a UIEventTrigger on the same object, which it
 * uses to tint child sprites on press and release and to reset the shop girl's eyes on release. On
 * first setup it hides the balloon and requests shop pack items from HomeManager. The callback
 * picks one random pack and turns its non-empty action fields into reward entries. It then fades
 * the balloon in, starts an endless random blink of the lit sign, and fills the reward sprites in
 * shuffled order. Night mode only swaps sprite names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Master;

using System;

public class HomeShopManager : MonoBehaviour
{
	public UISprite NormalBackground;
	public GameObject SpecialBackground;
	public UISprite SpecialBackgroundOn;
	public UISprite SpecialBackgroundOff;
	public UIWidget Baloon;
	public UISprite[] RewardSprites;

	[Header("GirlManager")]
	public ShopGirlManager ShopGirlManager;

	private Color colorTransparent = new Color(1, 1, 1, 0);

	/// <summary>
	/// Supplies the random pauses between sign blinks.
	/// </summary>
	private System.Random rand = new System.Random();

	/// <summary>
	/// Null until the pack callback runs, and SetupItems uses that to decide between requesting
	/// data and laying out rewards again.
	/// </summary>
	private List<PresentAction> items;
	/// <summary>
	/// Press and release tint sequence, kept so a new press or release can kill a tint still
	/// running.
	/// </summary>
	Sequence seq;
	/// <summary>
	/// Latest blink sequence, kept so OnDestroy can kill the loop.
	/// </summary>
	private Sequence blinkSeq;
        private UIEventTrigger eventTrigger;
	void Start ()
	{
		this.SetupItems();

		this.eventTrigger = this.GetComponent<UIEventTrigger>();
		this.eventTrigger.onPress.Add(new EventDelegate(this.OnPress));
		this.eventTrigger.onRelease.Add(new EventDelegate(this.OnRelease));
		this.eventTrigger.onRelease.Add(new EventDelegate(this.ShopGirlManager.InitailizeEyes));
	}

    void OnDestroy()
    {
        if (this.blinkSeq != null)
        {
            this.blinkSeq.Kill();
        }
        this.eventTrigger.onPress.Remove(new EventDelegate(this.OnPress));
        this.eventTrigger.onRelease.Remove(new EventDelegate(this.OnRelease));
        this.eventTrigger.onRelease.Remove(new EventDelegate(this.ShopGirlManager.InitailizeEyes));
    }

	void SetupItems()
	{
		if (this.items != null)
		{
			this.SetupRewards();
		}
		else
		{
			this.Baloon.alpha = 0;
			
			foreach(var sprite in RewardSprites)
			{
				sprite.alpha = 1;
			}
			
			// Asks HomeManager for the pack item keys and hands them to OnShopPackItemsLoaded.
			MonoSingleton<HomeManager>.Instance.GetShopPackItems(OnShopPackItemsLoaded, true);
		}
	}

	Sequence BlinkTween()
	{
		// The sign stays dark for 0 to 2 s, then lit for 0 to 4 s, before the next cycle.
		float firstInterval = (float)rand.NextDouble() * 2.0f;
		float secondInterval = (float)rand.NextDouble() * 4.0f;

		var seq = DOTween.Sequence();
		this.blinkSeq = seq;
		seq.Append(DOTween.To(() => SpecialBackgroundOn.alpha, x => SpecialBackgroundOn.alpha = x, 0, 0.2f).SetEase(Ease.Flash));
		seq.AppendInterval(firstInterval);
		seq.Append(DOTween.To(() => SpecialBackgroundOn.alpha, x => SpecialBackgroundOn.alpha = x, 1, 0.2f).SetEase(Ease.Flash));
		seq.AppendInterval(secondInterval);
		// Each cycle builds a fresh sequence on completion and stores it in blinkSeq, which makes
		// the blink loop endless.
		seq.OnComplete(() =>
		{
			BlinkTween();
		});
		return seq;
	}
	
	void OnPress()
	{
		// Collects every UISprite under this object, including the rewards and backgrounds, so the
		// whole wagon darkens together.
		var sprites = this.gameObject.GetComponentsInChildren(typeof(UISprite));
		if (seq != null)
		{
			this.seq.Kill();
		}
		seq = DOTween.Sequence();
		foreach(UISprite spr in sprites)
		{
			seq.Join(DOTween.To(() => spr.color, x => spr.color = x, Color.grey, 0.2f));
		}
		this.seq.Play();
	}
	
	void OnRelease()
	{
		var sprites = this.gameObject.GetComponentsInChildren(typeof(UISprite));
		if (seq != null)
		{
			this.seq.Kill();
		}
		seq = DOTween.Sequence();
		foreach(UISprite spr in sprites)
		{
			seq.Join(DOTween.To(() => spr.color, x => spr.color = x, Color.white, 0.2f));
		}
		this.seq.Play();
	}

	void SetupRewards()
	{
		this.items.Shuffle();
		
		int i = 0;
		for (; i < RewardSprites.Length; i++)
		{
			var sprite = RewardSprites[i];
			var transform = sprite.transform.parent;
			sprite.gameObject.SetActive(true);
			sprite.color = this.colorTransparent;
			// Only a parent named with "baloon" is treated as the sprite's balloon holder, so
			// sprites under other parents never toggle their parent.
			if (!transform.name.Contains("baloon"))
			{
				transform = null;
            }
			if (transform != null)
			{
                transform.gameObject.SetActive(true);
			}

            // Slots past the item count are hidden along with their balloon: with 4 sprites and 2
            // items, slots 2 and 3 disappear.
            if (i >= this.items.Count)
			{
				if (transform != null)
				{
					transform.gameObject.SetActive(false);
				}
				sprite.gameObject.SetActive(false);
				continue;
			}

			var item = this.items[i];
			var nextItem = item.GetDisplayInfo();
			// When an item has no display info, its slot stays active but keeps the transparent
			// colour set above, so it shows nothing.
			if (nextItem == null)
			{
				continue;
			}
			sprite.gameObject.SetActive(true);
			sprite.alpha = 1;
			sprite.atlas = nextItem.atlas;
			sprite.spriteName = nextItem.spriteName;
		}
	}
	
	public void SetNightMode()
	{
		this.NormalBackground.spriteName = "wagonshop_night";
		this.SpecialBackgroundOn.spriteName = "wagonshop_night_on";
		this.SpecialBackgroundOff.spriteName = "wagonshop_night_off";	
	}
	
    private void OnShopPackItemsLoaded(List<string> pack_items)
    {
        // Shuffles a copy so the caller's list keeps its order.
        pack_items = new List<string>(pack_items);
        pack_items.Shuffle();
        foreach (var key in pack_items)
		{
			// Only the first key after shuffling is used because of the break below, so one random
			// pack supplies every reward.
			var pack_item = Master.PackItem.Dict[key];

			this.items = new List<PresentAction>();
	        // Pack actions are JSON strings; up to five non-empty ones become reward entries in
	        // Action1 to Action5 order, before SetupRewards shuffles them.
	        if (!string.IsNullOrEmpty(pack_item.Action1))
	        {
                this.items.Add(RenriRia.CS.JsonUtil.Deserialize<PresentAction>(pack_item.Action1));
	        }
            if (!string.IsNullOrEmpty(pack_item.Action2))
            {
                this.items.Add(RenriRia.CS.JsonUtil.Deserialize<PresentAction>(pack_item.Action2));
            }
            if (!string.IsNullOrEmpty(pack_item.Action3))
            {
                this.items.Add(RenriRia.CS.JsonUtil.Deserialize<PresentAction>(pack_item.Action3));
            }
            if (!string.IsNullOrEmpty(pack_item.Action4))
            {
                this.items.Add(RenriRia.CS.JsonUtil.Deserialize<PresentAction>(pack_item.Action4));
            }
            if (!string.IsNullOrEmpty(pack_item.Action5))
            {
                this.items.Add(RenriRia.CS.JsonUtil.Deserialize<PresentAction>(pack_item.Action5));
            }

			// Over 0.8 s the balloon fades in, and only after that does the sign start blinking.
			DOTween.To(() => this.Baloon.alpha, x => this.Baloon.alpha = x, 1, 0.8f).OnComplete(() =>
			{
				BlinkTween().Play();
			});
			
			this.SetupRewards();
            break;
		}
	}
}
