/*
 * Fills one result icon for a drawn fang. The frame, plus marker, element and rarity sprites are
 * set from the MonsterFang straight away, while the enemy model is loaded asynchronously and
 * placed into EnemyContainer when it is ready.
 */
using UnityEngine;
using yukar;
using System.Collections.Generic;
using RenriRia.CS;

public class GachaResultIcon : MonoBehaviour {
	public UISprite beforeSprite;
	public UISprite raritySprite;
	public GameObject Plus;
	public GameObject EnemyContainer;
	public UISprite characteristicIcon;
    public UISprite lastFangRaritySprite;
    /// <summary>
    /// Maps an element name to its icon sprite; a Property value not listed here throws
    /// KeyNotFoundException in SetData.
    /// </summary>
    public Dictionary<string, string> propertyMap = new Dictionary<string, string>
    {
        { "NONE",  "element_none_ico"},
        {"DARK", "element_dark_ico"},
        {"LIGHT", "element_light_ico"},
        {"TREE", "element_tree_ico"},
        {"WATER", "element_water_ico"},
        {"FIRE", "element_fire_ico"},
    };
    /// <summary>
    /// Maps rarity 1 to 6 to a badge sprite; any other rarity throws in SetData.
    /// </summary>
    public Dictionary<int, string> rarityMap = new Dictionary<int, string> { { 1, "Normal_ico"}, { 2, "Normal+_ico" }, { 3, "Rare_ico" }, { 4, "Rare+_ico" }, { 5, "SR_ico" }, { 6, "SR+_ico" } };
    /// <summary>
    /// Rarity 5 and up gets the r3 frame and rarity 3 or 4 the r2 frame, while lower rarities keep
    /// the prefab's frame.
    /// </summary>
    public void SetData(MonsterFang mf, int index, bool isLast = false)
    {
        //レア度によって枠のスプライトを変える
        if (mf.Rarity >= 5) {
            beforeSprite.spriteName = "mc_item_fang_r3";
        } else if (mf.Rarity >= 3) {
            beforeSprite.spriteName = "mc_item_fang_r2";
        }
        // Shown when the plus stats sum to more than zero; this method never hides it.
        if((mf.PlusHp + mf.PlusAttack + mf.PlusDefense) > 0) {
            Plus.SetActive(true);
        }
        // The enemy model gets priority 93, one above this constant.
        const int ENEMY_PRIORITY = 92;
        EnemyManager.LoadAsync(mf.EnemyNo, (enemyObject) =>
        {
            // Position is set in world space and then in local space, so the local value (0, -35)
            // is what remains; the TweenPosition gets the same point as from and to, so its tween
            // holds the model in place.
            var enemyPosition = new Vector3(0, -35);
            enemyObject.transform.parent = EnemyContainer.transform;
            enemyObject.transform.position = enemyPosition;
            enemyObject.transform.localPosition = enemyPosition;
            var t = enemyObject.GetComponent<TweenPosition>();
            t.from = enemyPosition;
            t.to = enemyPosition;
            var em = enemyObject.GetComponent<EnemyManager>();
            // The last icon's model is drawn larger, at scale 1.5 against 1.2.
            em.ApplyAtlasScale(isLast ? 1.5f : 1.2f);
            em.SetHomeMode();
            em.SetPriority(ENEMY_PRIORITY + 1);
            em.SetDirection(RogueLib.DIRECTION.SOUTHWEST, false);
        });
        //属性のマップから対応する画像を設定する
        characteristicIcon.spriteName = propertyMap[mf.Property];
        //レア度のマップから対応する画像を設定する
        raritySprite.spriteName = rarityMap[mf.Rarity];
        if (this.lastFangRaritySprite != null)
        {
            // In Japanese the emblem sprite name gets a "_jp" suffix.
            var lang = Language.IsJapanese ? "_jp" : string.Empty;
            this.lastFangRaritySprite.spriteName = FangDetailManager.EmblemSpriteDict[mf.Rarity] + lang;
        }
	}
}
