using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Keeps the icon atlases (fang icons, their frames, element and slot badges, map chips) and
/// tells which atlas holds a sprite.
/// </summary>
public class FangIconManager : MonoImortalSingleton<FangIconManager> {

	/// <summary>アイコンのアトラスのバンドル名</summary>
	public string[] atlasNames = new string[0];

	private Dictionary<string, UIAtlas> atlasBySprite = new Dictionary<string, UIAtlas>();

	/// <summary>
	/// 枠の属性番号。"FIRE" が 1 で、並びは FilterKey と同じ
	/// </summary>
	private static readonly string[] backProperties = { "FIRE", "WATER", "TREE", "LIGHT", "DARK", "NONE" };

	/// <summary>
	/// Loads the atlases (kept while this object lives) and indexes their sprites.
	/// </summary>
	public void Bind() {
		atlasBySprite.Clear();
		foreach (string atlasName in atlasNames) {
			ResourceCache.LoadAndRefCountAsComponent<UIAtlas>(atlasName, gameObject).Subscribe(atlas => {
				if (atlas == null) {
					return;
				}
				foreach (UISpriteData sp in atlas.spriteList) {
					atlasBySprite[sp.name] = atlas;
				}
			});
		}
	}

	/// <summary>
	/// The atlas that holds the sprite, or null.
	/// </summary>
	public UIAtlas GetAtlas(string sprite_name) {
		UIAtlas atlas;
		if (sprite_name != null && atlasBySprite.TryGetValue(sprite_name, out atlas)) {
			return atlas;
		}
		return null;
	}

	/// <summary>
	/// 牙アイコンの枠: "fang_icon_back_{レア度}r_{属性番号}"。レア度1の FIRE は "fang_icon_back_1r_1"
	/// </summary>
	public string GetFangBackSpriteName(string property, int rarity) {
		int no = System.Array.IndexOf(backProperties, property == null ? null : property.ToUpper()) + 1;
		if (no == 0) {
			no = backProperties.Length;
		}
		return "fang_icon_back_" + rarity + "r_" + no;
	}
}
