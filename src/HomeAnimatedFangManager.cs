/*
 * Each time it is enabled, rebuilds up to three wandering monsters and their element icons from
 * the first equipped fang set. The slot index links each fang to its icon, its TriangleArea and
 * its draw priority. LoadFang creates the holder objects at once, and the model arrives through an
 * async load callback.
 */
using System.Collections.Generic;
using UnityEngine;

using CS = RenriRia.CS;

public class HomeAnimatedFangManager : MonoBehaviour
{
    public UISprite[] Icons;
    public TriangleArea[] Positions;

    private List<GameObject> CurrentFangs;

    void OnEnable()
    {
        if (CurrentFangs == null)
        {
            CurrentFangs = new List<GameObject>();
        }
        else
        {
            // Objects from the previous enable are destroyed first, including holders whose model
            // is still loading.
            foreach (var obj in CurrentFangs) Destroy(obj);
            CurrentFangs.Clear();
        }

        var set = CS.Singleton<UserData>.Instance.EquipFangSets[0];

        for (int i = 0; i < 3; i++)
        {
            var fang = set[i];
            // An empty slot hides its icon and gets no model.
            Icons[i].gameObject.SetActive(fang != null);

            if (fang == null)
            {
                continue;
            }

            LoadFang(i, fang, CurrentFangs);
            SetIcon(i, fang);
        }
    }

    private void SetIcon(int id, MonsterFang fang)
    {
        switch (fang.Property)
        {
            case "FIRE":
                Icons[id].spriteName = "ファング01_火";
                break;
            case "WATER":
                Icons[id].spriteName = "ファング02_水";
                break;
            case "TREE":
                Icons[id].spriteName = "ファング03_木";
                break;
            case "LIGHT":
                Icons[id].spriteName = "ファング04_光";
                break;
            case "DARK":
                Icons[id].spriteName = "ファング05_闇";
                break;
            // Any property other than the five listed gets this default sprite.
            default:
                Icons[id].spriteName = "ファング05_無";
                break;
        }
    }

    private void LoadFang(int id, MonsterFang fang, List<GameObject> list)
    {
         var parent = new GameObject("Fang");
		parent.transform.SetParent(transform, false);
        
        var container = new GameObject("Container");
        container.transform.SetParent(parent.transform, false);
        container.transform.localPosition = new Vector3(0, -80, 0);

        // The holder is listed before the load finishes, so the next enable removes it even if the
        // model never arrives.
        list.Add(parent);

        EnemyManager.LoadAsync(fang.EnemyNo, (eo) =>
        {
            if (eo == null)
            {
                return;
            }

            eo.transform.parent = container.transform;

            var enemyManager = eo.GetComponent<EnemyManager>();
            enemyManager.SetHomeMode();
            enemyManager.ApplyAtlasScale();

            // The wander behaviour is added only after the model loads, so a failed load leaves an
            // empty holder that does not move.
            var animated = parent.AddComponent<HomeAnimatedFang>();
            animated.Setup(id, Positions[id], enemyManager);
        });
    }
}
