/*
 * Shows one shrine sprite and a single monster model taken from the fang ids of the current gacha
 * banners. Setup runs on the first enable: it reads the GachaList timetable, follows each known
 * entry to its banner timetable, and gathers every fang id. Each enable then shuffles those ids
 * and loads the first one asynchronously, replacing any earlier model.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

using CS = RenriRia.CS;

public class GachaAnimatedFangManager : MonoBehaviour
{
    public UISprite PremiumAltar;
    public UISprite NormalAltar;
    public UISprite FriendAltar;
    public UISprite Container;

    private System.Collections.Generic.List<int> fangIds;

    private void Setup()
    {
        fangIds = new System.Collections.Generic.List<int>();

        var jsonString1 = CS.Singleton<UserData>.Instance.GetTimeTableContent("GachaList");

        if (!string.IsNullOrEmpty(jsonString1))
        {
            var gachaList = CS.JsonUtil.Deserialize<System.Collections.Generic.List<string>>(jsonString1);

            foreach (var elem in gachaList)
            {
                // ガチャの種類でFANGを探る
                var target = string.Empty;

                // Only Event001 and Premium map to banner keys; any other list name is skipped.
                if (elem == "Event001")
                    target = "banner_event001";
                if (elem == "Premium")
                    target = "banner_premium";

                if (string.IsNullOrEmpty(target))
                {
                    continue;
                }

                var jsonString2 = CS.Singleton<UserData>.Instance.GetTimeTableContent(target);

                if (string.IsNullOrEmpty(jsonString2))
                {
                    continue;
                }

                var allgacha = JArray.Parse(jsonString2);

                foreach (JObject gacha in allgacha)
                {
                    var fang = gacha["fang"];

                    if (fang == null)
                    {
                        continue;
                    }

                    // The fang field holds either one id or an array of ids; the bracket test
                    // tells the two apart.
                    if (fang.ToString().Contains("["))
                    {
                        fangIds.AddRange(fang.ToObject<int[]>());
                    }
                    else
                    {
                        fangIds.Add(fang.ToObject<int>());
                    }

                    // Any banner entry with a fang selects the premium shrine. With no GachaList
                    // content, the int Range picks 1 or 2, so the normal or the friend shrine
                    // shows instead.
                    SetMode(0);
                }
            }
        }
        else
        {
            SetMode(UnityEngine.Random.Range(1, 3));
        }
    }

    /// <summary>
    /// Mode 0 shows the premium shrine, 1 the normal one, and 2 or more the friend one; a negative
    /// mode hides all three.
    /// </summary>
    public void SetMode(int i)
    {
        PremiumAltar.gameObject.SetActive(i == 0);
        NormalAltar.gameObject.SetActive(i == 1);
        FriendAltar.gameObject.SetActive(i >= 2);
    }

    GameObject enemy;

    void OnEnable()
    {
        if (fangIds == null) Setup();
        // Setup never runs again, so if it found no ids, no model is ever spawned.
        if (fangIds.Count == 0) return;

        if (enemy != null)
            Destroy(enemy.gameObject);

        enemy = new GameObject("Fang");
        enemy.transform.SetParent(Container.transform, false);

        fangIds.Shuffle();

        EnemyManager.LoadAsync(fangIds[0], (eo) =>
        {
            if (eo == null)
            {
                return;
            }

            eo.transform.parent = enemy.transform;

            var enemyManager = eo.GetComponent<EnemyManager>();
            enemyManager.SetHomeMode();
            enemyManager.ApplyAtlasScale();
            enemyManager.SetPriority(75);

            enemyManager.SetDirection(RogueLib.DIRECTION.SOUTH);
            // The holder is moved down 115 units, not the model itself.
            enemy.transform.localPosition = new Vector3(0, -115, 0);
        });
    }

    public void SetNightMode()
    {
        PremiumAltar.spriteName = "shrine_premium_night";
        NormalAltar.spriteName = "shrine_normal_night";
        FriendAltar.spriteName = "shrine_friend_night";
    }
}
