/*
 * Shows the player's equipped fangs in the monster menu belt, refreshing every slot each time the
 * object is enabled. UpdateFang walks the slot objects in step with the equipped-fang array from
 * UserData, so slot i always shows fang i. For each slot it also reports the fang's Id, or -1 when
 * empty, to the parent MonsterMenuBeltManager and passes the fang to the slot's
 * MonsterButtonSimple, keeping those components in step with the icons.
 */
using UnityEngine;
using System.Collections.Generic;
using RenriRia.CS;

/// <summary>
/// モンスターメニュー用の装備牙表示クラス
/// </summary>
public class MonsterMenuBeltManagerFang : MonoBehaviour {

    public MonsterMenuBeltManagerFangObject[] objects;

    private static Dictionary<string, int> FANG_DICTIONARY = new Dictionary<string, int>() { { "NONE", 0 }, { "FIRE", 1 }, { "WATER", 2 }, { "TREE", 3 }, { "LIGHT", 4 }, { "DARK", 5 } };

    void OnEnable() {
		UpdateFang();
	}

	//装備牙のアイコン表示を更新する
	public void UpdateFang()
	{
		//set monster icon
        MonsterFang[] eqFang = Singleton<UserData>.Instance.EquipFangs;
        // Indexes eqFang with the same i, so the equipped-fang array must be at least as long as
        // objects or this throws.
        for (int i = 0; i < objects.Length; ++i)
        {
            // empty
            objects[i].spriteMonster.spriteName = string.Empty;
            objects[i].spriteMonster.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = objects[i].spriteMonster.spriteName;

            MonsterFang fang = eqFang[i];
            if (fang != null)
            {
                // 装備モンスターカードID登録
                transform.parent.GetComponent<MonsterMenuBeltManager>().SetCardId(i, fang.Id);

                objects[i].spriteMonster.gameObject.SetActive(true);

                // For a CardId of 12 this gives "fang_icon_12", used both as the atlas key and as
                // the sprite name.
                var name = "fang_icon_" + fang.CardId;
                var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(name);
                if (atlas != null)
                {
                    objects[i].spriteMonster.atlas = atlas;
                    objects[i].spriteMonster.spriteName = name;
                }
                // Mirrors whatever sprite name the icon ended with, which is still empty if no
                // atlas was found.
                objects[i].spriteMonster.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = objects[i].spriteMonster.spriteName;

                // Requires a child named "Sprite(Back)" under the icon; the background depends on
                // both property and rarity.
                objects[i].spriteMonster.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);

                objects[i].spriteFang.gameObject.SetActive(true);
                objects[i].spriteFang.spriteName = getFangKindName(fang.Property);

                objects[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang);
            }
            else
            {
                // -1 marks the slot as empty for the parent manager.
                transform.parent.GetComponent<MonsterMenuBeltManager>().SetCardId(i, -1);
                objects[i].spriteMonster.gameObject.SetActive(false);
                objects[i].spriteFang.gameObject.SetActive(false);
                objects[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
            }
        }
    }

    /// <summary>
    /// Maps a fang property to its base sprite, so "FIRE" gives "fang_base_red"; any other value,
    /// including null, falls through to an empty name.
    /// </summary>
    private string getFangKindName(string property)
    {
        switch(property){

        case "NONE":
            return "fang_base_none";
        case "FIRE":
            return "fang_base_red";
        case "WATER":
            return "fang_base_blue";
        case "TREE":
            return "fang_base_green";
        case "LIGHT":
            return "fang_base_light";
        case "DARK":
            return "fang_base_dark";
        }

        return string.Empty;

    }
}
