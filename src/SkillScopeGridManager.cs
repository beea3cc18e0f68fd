/*
 * Shows a skill's attack range either as a 9x9 grid of cursor cells centred on the caster or as a
 * single range image. The cells are clones of the ScopeBase child. initGrid builds them once, on
 * Start or on the first clear, whichever comes first. SetSkillScopeGrid and SetSkillScopeImage
 * both clear first, so only one of the two displays is visible at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;

/// <summary>
/// グリッド表示のクラス。
/// </summary>
public class SkillScopeGridManager : MonoBehaviour {
    private const int MAX_GRID_WIDTH = 9;
    private const int MAX_GRID_HEIGHT = 9;
    private UnityEngine.GameObject cursorBase;
    private UnityEngine.GameObject imageBase;
    private bool isReady = false;

    /// <summary>
    /// Indexed [x, y] with 0 to 8 on each axis; cell [4, 4] is the centre.
    /// </summary>
    private UnityEngine.GameObject[,] gridObjectArray = new UnityEngine.GameObject[MAX_GRID_WIDTH, MAX_GRID_HEIGHT];

    /// <summary>
    /// 属性ステータスに対応するスプライト名を格納しておく
    /// </summary>
    private static Dictionary<string, string> spriteNameByProperty = new Dictionary<string, string>()
    {
        { "NONE", "0n" },
        { "FIRE", "1r" },
        { "WATER", "2b" },
        { "TREE", "3g" },
        { "LIGHT", "4l" },
        { "DARK", "5d" }
    };

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        this.initGrid();
	}

    /// <summary>
    /// カーソルを生成
    /// </summary>
    /// <param name="x">Xの番号（0～8）</param>
    /// <param name="y">Yの番号（0～8）</param>
    private void makeGridCursor(int x, int y) {
        GameObject item = Instantiate(this.cursorBase);
        item.transform.parent = this.transform;
        // Cells are 11 units apart around the centre, so x = 0 sits at -44 and x = 8 at 44.
        item.transform.localPosition = new Vector3((x - 4) * 11, (y - 4) * 11, 0);
        item.transform.localScale = Vector3.one;
        item.SetActive(false);

        this.gridObjectArray[x, y] = item;
    }

    /// <summary>
    /// 攻撃演出の範囲を設定する
    /// </summary>
    public void SetSkillScopeGrid(List<POINT> targets, string elem) {
        if (targets == null) {
            Debug.Log("target is null");
            return;
        }

        this.ClearSkillScopeGrid();
        foreach (POINT target in targets) {
            // Targets are offsets from the centre in the range -4 to 4, e.g. (1, -2) lights cell
            // [5, 2]; elem must be one of the six dictionary keys or the lookup throws.
            this.gridObjectArray[target.x + 4, target.y + 4].GetComponent<UISprite>().spriteName = "skill_scope_" + spriteNameByProperty[elem];
            this.gridObjectArray[target.x + 4, target.y + 4].SetActive(true);
        }
    }

    /// <summary>
    /// 攻撃演出の範囲を消す
    /// </summary>
    public void ClearSkillScopeGrid() {
        // Builds the grid if Start has not run yet, so clearing can be called at any time.
        this.initGrid();
        this.imageBase.SetActive(false);
        for (int i = 0; i < MAX_GRID_HEIGHT; i++) {
            for (int j = 0; j < MAX_GRID_WIDTH; j++) {
                this.gridObjectArray[j, i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// グリッドの初期化処理。
    /// </summary>
    private void initGrid() {
        // The guard keeps repeated calls from cloning a second set of cells.
        if (isReady) {
            return;
        }
        this.cursorBase = this.transform.FindChild("ScopeBase").gameObject;
        this.imageBase = this.transform.FindChild("ScopeImage").gameObject;
        for (int i = 0; i < MAX_GRID_HEIGHT; i++) {
            for (int j = 0; j < MAX_GRID_WIDTH; j++) {
                this.makeGridCursor(j, i);
            }
        }
        isReady = true;
    }

    /// <summary>
    /// スキル攻撃範囲画像を表示する
    /// </summary>
    /// <param name="name"></param>
    public void SetSkillScopeImage(string name) {
        this.ClearSkillScopeGrid();
        UISprite imageSprite = this.imageBase.GetComponent<UISprite>();
        imageSprite.atlas = FangIconManager.Instance.GetAtlas(name);
        imageSprite.spriteName = name;
        imageSprite.MakePixelPerfect();
        this.imageBase.SetActive(true);
    }
}
