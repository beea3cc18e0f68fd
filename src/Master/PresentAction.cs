/*
 * Describes the contents of one present: emerald, paid emerald, gold and scale amounts, plus
 * arrays of stack items, fangs and armaments. It turns them into DisplayInfo records for the UI,
 * each with a localized name, an atlas and a sprite. GetDisplayInfo picks one record by a fixed
 * priority. GetDisplayInfoList returns one record per non-zero amount and per entry, in the same
 * order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Master
{
	public class PresentAction
	{
		/// <summary>
		/// Amounts are shown only when they are above zero; zero or negative values produce no
		/// display entry.
		/// </summary>
		public int Emerald;
		public int Paidemerald;
		public int Scale;
		public int Gold;
		/// <summary>
		/// The arrays start empty rather than null, so the display loops can run without null
		/// checks.
		/// </summary>
		public StackItemInfo[] StackItems = new StackItemInfo[0];
		public FangInfo[] Cards = new FangInfo[0];
		public ArmamentInfo[] Arms = new ArmamentInfo[0];

		/// <summary>
		/// Tells the UI which part of the present a DisplayInfo came from.
		/// </summary>
		public enum DisplayInfoType
		{
			Emerald,
			PaidEmerald,
			Gold,
			Scale,
			StackItem,
			Cards,
			Arms,
		}

		public class StackItemInfo
		{
			public int Id;
			public int Num;
		}

		public class FangInfo
		{
			public int CardId = 0;
			public int Level = 0;
			public int Exp = 0;
			/// <summary>
			/// Num defaults to 1, and display names use Math.Max(Num, 1), so 0 or a negative value
			/// shows as 1.
			/// </summary>
			public int Num = 1;
		}

		public class ArmamentInfo
		{
			public int ArmId = 0;
			public int Level = 0;
			public int FixedHp = 0;
			public int FixedAttack = 0;
			public int FixedDefense = 0;
			public int SoulId0 = 0;
			public int SlotNum = 0;
			/// <summary>
			/// Unlike FangInfo, this Num goes into the display name unchanged.
			/// </summary>
			public int Num = 1;
		}

		/// <summary>
		/// backSpriteName is set only for fangs. For fangs and armaments, num is always 1, whatever
		/// count the present holds.
		/// </summary>
		public class DisplayInfo
		{
			public string itemName;
			public UIAtlas atlas;
			public string spriteName;
			public string backSpriteName;
			public int num;
			public DisplayInfoType type;
		}

		/// <summary>
		/// The num value is passed both to the localized name and into the record. The atlas comes
		/// from the map chip icon manager by sprite name, and backSpriteName is left unset.
		/// </summary>
		private DisplayInfo CreateDisplayInfo(string itemName, string spriteName, int num, DisplayInfoType type)
		{
			DisplayInfo info = new DisplayInfo();
			info.itemName = StringManager.T(itemName, num);
			info.spriteName = spriteName;
			info.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(info.spriteName);
			info.num = num;
			info.type = type;
			return info;
		}

		/// <summary>
		/// The priority is emerald, then paid emerald, gold, scale, the first stack item, the first
		/// fang with a known template, and the first armament with a known template. It returns
		/// null when none applies. For example, a present with Gold 100 and one fang shows only the
		/// gold.
		/// </summary>
		public DisplayInfo GetDisplayInfo()
		{
			DisplayInfo info = new DisplayInfo();

			if (Emerald > 0)
			{
				return CreateDisplayInfo("System:PRESENT_EMERALD", "mc_item_emerald", Emerald, DisplayInfoType.Emerald);
			}

			// Paid emerald uses the same text key and sprite as emerald; only the type tells them
			// apart.
			if (Paidemerald > 0)
			{
				return CreateDisplayInfo("System:PRESENT_EMERALD", "mc_item_emerald", Paidemerald, DisplayInfoType.PaidEmerald);
			}

			if (Gold > 0)
			{
				return CreateDisplayInfo("System:PRESENT_GOLD", "mc_item_gold", Gold, DisplayInfoType.Gold);
			}

			if (Scale > 0)
			{
				return CreateDisplayInfo("System:PRESENT_SCALE", "mc_item_scale01", Scale, DisplayInfoType.Scale);
			}

			// The first stack item is returned straight away; there is no template-existence check
			// here, unlike the fang and armament loops.
			foreach (StackItemInfo item in StackItems) {
				info.itemName = StringManager.T("System:PRESENT_STACK_ITEM", StackItemTemplate.Dict[item.Id].Name, item.Num);
				info.spriteName = "mc_stack_item"+item.Id;
				info.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(info.spriteName);
				info.num = item.Num;
				info.type = DisplayInfoType.StackItem;
				return info;
			}

			// A fang whose CardId is missing from FangTemplate.Dict is passed over, and the next
			// one is tried.
			foreach (FangInfo fang in Cards) {
				if (FangTemplate.Dict.ContainsKey (fang.CardId)) {
					FangTemplate fangTemplate = FangTemplate.Dict [fang.CardId];
					info.itemName = StringManager.T ("System:PRESENT_FANG", fangTemplate.RarityString, fangTemplate.Name, Math.Max (fang.Num, 1));
					info.spriteName = "fang_icon_" + fang.CardId;
					info.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (info.spriteName);
					info.backSpriteName = DfangUtil.GetFangBackSpriteName (MonsterFang.FromCardId (fang.CardId));
					info.num = 1;
					info.type = DisplayInfoType.Cards;
					return info;
				}
			}

			foreach (ArmamentInfo arm in Arms) {
				if (ArmamentTemplate.Dict.ContainsKey (arm.ArmId)) {
					var armamentTemplate = ArmamentTemplate.Dict [arm.ArmId];
					// The armament icon comes from ArmIconManager's sprite info, not from an atlas
					// lookup by sprite name.
					var spriteInfo = MonoImortalSingleton<ArmIconManager>.instance.GetSpriteInfo (arm.ArmId);

					info.itemName = StringManager.T ("System:PRESENT_ARMAMENT", armamentTemplate.Name, arm.Num);
					info.spriteName = spriteInfo.IconSprite;
					info.atlas = spriteInfo.IconAtlas;
					info.num = 1;
					info.type = DisplayInfoType.Arms;
					return info;
				}
			}

			return null;
		}

		/// <summary>
		/// Collects every positive amount and every entry in priority order. Fangs and armaments
		/// with unknown templates are dropped, and a present with nothing shown yields an empty
		/// list, not null.
		/// </summary>
		public List<DisplayInfo> GetDisplayInfoList()
		{
			List<DisplayInfo> infoList = new List<DisplayInfo>();

			if (Emerald > 0)
			{
				DisplayInfo emeraldInfo = CreateDisplayInfo("System:PRESENT_EMERALD", "mc_item_emerald", Emerald, DisplayInfoType.Emerald);
				infoList.Add(emeraldInfo);
			}

			if (Paidemerald > 0)
			{
				DisplayInfo paidInfo = CreateDisplayInfo("System:PRESENT_EMERALD", "mc_item_emerald", Paidemerald, DisplayInfoType.PaidEmerald);
				infoList.Add(paidInfo);
			}

			if (Gold > 0)
			{
				DisplayInfo goldInfo = CreateDisplayInfo("System:PRESENT_GOLD", "mc_item_gold", Gold, DisplayInfoType.Gold);
				infoList.Add(goldInfo);
			}

			if (Scale > 0)
			{
				DisplayInfo scaleInfo = CreateDisplayInfo("System:PRESENT_SCALE", "mc_item_scale01", Scale, DisplayInfoType.Scale);
				infoList.Add(scaleInfo);
			}

			foreach (StackItemInfo item in StackItems) {
				// A new DisplayInfo is made for each entry, so no two list items share one object.
				DisplayInfo info = new DisplayInfo ();
				info.itemName = StringManager.T ("System:PRESENT_STACK_ITEM", StackItemTemplate.Dict [item.Id].Name, item.Num);
				info.spriteName = "mc_stack_item"+item.Id;
				info.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas (info.spriteName);
				info.num = item.Num;
				info.type = DisplayInfoType.StackItem;
				infoList.Add (info);
			}

			foreach (FangInfo fang in Cards) {
				DisplayInfo info = new DisplayInfo ();
				if (FangTemplate.Dict.ContainsKey (fang.CardId)) {
					FangTemplate fangTemplate = FangTemplate.Dict [fang.CardId];
					info.itemName = StringManager.T ("System:PRESENT_FANG", fangTemplate.RarityString, fangTemplate.Name, Math.Max (fang.Num, 1));
					info.spriteName = "fang_icon_" + fang.CardId;
					info.atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (info.spriteName);
					info.backSpriteName = DfangUtil.GetFangBackSpriteName (MonsterFang.FromCardId (fang.CardId));
					info.num = 1;
					info.type = DisplayInfoType.Cards;
					infoList.Add (info);
				}
			}

			foreach (ArmamentInfo arm in Arms) {
				var info = new DisplayInfo ();
				if (ArmamentTemplate.Dict.ContainsKey (arm.ArmId)) {
					var armamentTemplate = ArmamentTemplate.Dict[arm.ArmId];
					var spriteInfo = MonoImortalSingleton<ArmIconManager>.instance.GetSpriteInfo(arm.ArmId);

					info.itemName = StringManager.T("System:PRESENT_ARMAMENT", armamentTemplate.Name, arm.Num);
					info.spriteName = spriteInfo.IconSprite;
					info.atlas = spriteInfo.IconAtlas;
					info.num = 1;
					info.type = DisplayInfoType.Arms;
					infoList.Add (info);
				}
			}

			return infoList;
		}
	}
}
