/*
 * Draws skill-range highlights on a 15 by 11 sprite grid centred on the player. Start must run
 * before the other methods: it finds the FilterMapObject child under this object's grandparent and
 * adds an NGUIMapUISprite sized to the grid, using the cursor sprite's atlas. SetSkillScopeGrid
 * converts map points into grid cells, paints them and shows the filter. ClearSkillScopeGrid wipes
 * the cells and hides the filter again.
 */
using System.Collections.Generic;
using System.Linq;
using RogueLib;
using UnityEngine;

public class GuideGridManager : MonoSingleton<GuideGridManager>
{
    const int MAX_GRID_WIDTH = 15;
    const int MAX_GRID_HEIGHT = 11;

    GameObject filterMapObject;
    NGUIMapUISprite spriteDrawer;

    /// <summary>
    /// Integer division gives the offsets 7 and 5, the true centres of the grid.
    /// </summary>
    public int OffsetWidth { get { return MAX_GRID_WIDTH / 2; } }

    public int OffsetHeight { get { return MAX_GRID_HEIGHT / 2; } }

    void Start()
    {
        filterMapObject = transform.parent.parent.FindChild("FilterMapObject").gameObject;
        GameObject sprite = transform.FindChild("CursorBase/Sprite(Light)").gameObject;
        var spr = sprite.GetComponent<UISprite>();
        spriteDrawer = gameObject.AddComponent<NGUIMapUISprite>();
        spriteDrawer.Initialize(spr.atlas, MAX_GRID_WIDTH, MAX_GRID_HEIGHT, 100, 100);
    }

    public void SetSkillScopeGrid(List<RogueLib.POINT> targets, Color element_col)
    {
        // A null list returns early and leaves any earlier highlight and the filter as they were.
        if(targets == null)
        {
            return;
        }

        var pl_pos = PlayerManager.Instance.playerClass.position;

        spriteDrawer.ClearAll();
        spriteDrawer.color = element_col;

        // 画面外を省く
        var new_target = targets.Where(p =>
            {
                // Points further than 7 columns or 5 rows from the player fall outside the grid
                // and are dropped.
                var v = p - pl_pos;
                return Mathf.Abs(v.x) <= OffsetWidth && 
                        Mathf.Abs(v.y) <= OffsetHeight;
            });

        foreach(var t in new_target)
        {
            // With the player at (10,10) and a target at (12,9), the column is 12-10+7 = 9 and the
            // row is 11-(10-9+5)-1 = 4. A target on the player's own cell lands on the centre cell
            // (7,5).
            spriteDrawer.SetSpriteName(t.x - pl_pos.x + OffsetWidth, 
                                        MAX_GRID_HEIGHT - (pl_pos.y - t.y + OffsetHeight) - 1, "icon_glow_skillarea");
        }

        filterMapObject.SetActive(true);
    }

    public void ClearSkillScopeGrid()
    {
        spriteDrawer.ClearAll();
        filterMapObject.SetActive(false);
    }
}
