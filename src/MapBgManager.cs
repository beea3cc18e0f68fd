/*
 * Builds the map background from an asset bundle. LoadPrefab destroys the current background
 * children and releases the held bundle, then loads the bundle named by the first list entry. When
 * the bundle arrives, each layer in its config is instantiated under the front or back panel. Each
 * copy gets the behaviour components that match its parameter components, and Modification then
 * pushes saved state into every child and applies the active flags stored in event variables. The
 * bundle is held with IncRef until ReleaseCache calls DecRef, either on the next load or on
 * destroy.
 */
using System;
using System.Collections.Generic;
using RenriRia.CS;
using UniRx;
using UnityEngine;

public class MapBGManager : SingletonMonoBehaviour<MapBGManager>
{
    /// <summary>
    /// Layers of type FRONT go under bgFrontPanel, and every other layer type goes under
    /// bgBackPanel.
    /// </summary>
    public UIPanel bgBackPanel;
    public UIPanel bgFrontPanel;
    private ResourceCache.Resource loadedResource;
    private Vector3 fval;
    /// <summary>
    /// Maps "&lt;object name&gt;_active" to the flag looked up for it; it is cleared at the start
    /// of each Modification pass, so a lookup is cached for one pass only.
    /// </summary>
    private Dictionary<string, ACTIVEFLAG> activeFlagCache;
    /// <summary>
    /// The enum's int values are compared with event variables: only a stored 0 (DISABLE) disables
    /// an object, any other stored value activates it, and NOCHANGE means no variable exists.
    /// </summary>
    private enum ACTIVEFLAG
    {
        DISABLE,
        ACTIVE,
        NOCHANGE,
    }

    public MapBGManager()
    {
        // Set in the constructor, so the fields exist before any Unity callback uses them.
        activeFlagCache = new Dictionary<string, MapBGManager.ACTIVEFLAG>();
        fval = Vector3.zero;
    }

    /// <summary>
    /// オブジェクトの初期化で使用することを前提としています
    /// もっとよい感じのやり方ありそうだけど、コードが膨れると面倒な感じ
    /// あんまり遠すぎると大丈夫そうな値じゃなくなるのでちょっと注意する
    /// </summary>
    public Vector3 RandomValue
    {
        get
        {
            return fval;
        }
    }

    private void Update()
    {
        // Refreshed once per frame, so every reader in the same frame gets the same vector; each
        // component comes from Random.Range(0f, 1f), which can return both 0 and 1.
        fval = new Vector3(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
    }

    private void OnDestroy()
    {
        ReleaseCache();
    }

    public void LoadPrefab(List<string> bgdata)
    {
        if (bgdata == null)
            return;

        // The old children are destroyed and the held bundle released before the new load starts.
        // Destroy takes effect at the end of the frame.
        ReleasePrefab();
        ReleaseCache();

        // Only the first name in the list is used.
        LoadCachePrefabAync(bgdata[0], OnEndLoadedMapTexture);
    }

    private void LoadCachePrefabAync(string fileName, Action onEndAction)
    {
        var resource = ResourceCache.LoadBundle(fileName);
        resource.Subscribe(res =>
        {
            this.loadedResource = res;
            // This reference is what keeps the bundle loaded; ReleaseCache gives it back with
            // DecRef.
            loadedResource.IncRef();

            var configPrefabObject = this.loadedResource.FindComponent<MapBGObjectConfig>();

            // A bundle without a MapBGObjectConfig component loads, but builds no background.
            if (configPrefabObject != null)
            {
                this.Generate(configPrefabObject.data);
            }
        });
    }

    public void ReleasePrefab()
    {
        foreach (Transform child in this.bgBackPanel.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }

        foreach (Transform child in this.bgFrontPanel.transform)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }

    }

    private void ReleaseCache()
    {
        if (this.loadedResource != null)
        {
            // Clearing the field after DecRef means a second ReleaseCache call, such as from
            // OnDestroy after a reload, releases nothing more.
            this.loadedResource.DecRef();
            this.loadedResource = null;
        }

    }

    private void OnEndLoadedMapTexture()
    {
    }


    /// <summary>
    /// Example: a FOUR layer of size (800, 600) gives copies at (-400, 300), (400, 300), (-400,
    /// -300) and (400, -300). Any other copy type gives a single copy at (0, 0).
    /// </summary>
    public void Generate(MapBGObjectConfigScriptableObject configObject)
    {
        for (int i = 0; i < configObject.layerData.Count; i++)
        {
            float[] coords = null;

            if (configObject.layerData[i].copyType == MapBGObjectConfigScriptableObject.COPYTYPE.FOUR)
            {
                coords = new float[]
					{
					    - configObject.layerData[i].size.x / 2,
						configObject.layerData[i].size.y / 2,
						configObject.layerData[i].size.x / 2,
						configObject.layerData[i].size.y / 2,
						- configObject.layerData[i].size.x / 2,
						- configObject.layerData[i].size.y / 2, 
						configObject.layerData[i].size.x / 2,
						- configObject.layerData[i].size.y / 2
					};
            }
            else // default
            {
                // Two zeros, that is, one coordinate pair, so the inner loop makes one copy at the
                // panel origin.
                coords = new float[2];
            }


            // Steps through the coordinate pairs, making one instance per x/y pair.
            for (int j = 0; j < coords.Length; j += 2)
            {
                var currentPrefab = Instantiate(configObject.layerData[i].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                string panelName = string.Empty;

                if (configObject.layerData[i].layerType == MapBGObjectConfigScriptableObject.LAYERTYPE.FRONT)
                {
                    currentPrefab.transform.parent = this.bgFrontPanel.transform;
                    panelName = "bgFront";
                }
                else // "backward"  "middle"
                {
                    currentPrefab.transform.parent = this.bgBackPanel.transform;
                    panelName = "bgBack";
                }

                currentPrefab.transform.localPosition = new Vector3(coords[j],coords[j+1]);

                currentPrefab.transform.localScale = Vector3.one;

                // The layer number sets both the widget depth and the name, so a back layer
                // numbered 3 becomes "bgBack_3" at depth 3. Copies of one layer share that name.
                currentPrefab.GetComponent<UIWidget>().depth = (int)configObject.layerData[i].layerNo;

                currentPrefab.name = (panelName + "_" + (int)configObject.layerData[i].layerNo);

                // Each parameter component that is present adds its matching behaviour, which is
                // initialized at once; one prefab can get several behaviours.
                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamRandom>())
                {
                    currentPrefab.AddComponent<MapBGObjectRandom>();
                    currentPrefab.GetComponent<MapBGObjectRandom>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamScroll>())
                {
                    currentPrefab.AddComponent<MapBGObjectScroll>();
                    currentPrefab.GetComponent<MapBGObjectScroll>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamScroll2>())
                {
                    currentPrefab.AddComponent<MapBGObjectScroll2>();
                    currentPrefab.GetComponent<MapBGObjectScroll2>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamColorChange>())
                {
                    currentPrefab.AddComponent<MapBGObjectColorChange>();
                    currentPrefab.GetComponent<MapBGObjectColorChange>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamAlphaChange>())
                {
                    currentPrefab.AddComponent<MapBGObjectAlphaChange>();
                    currentPrefab.GetComponent<MapBGObjectAlphaChange>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamSpawnObject>())
                {
                    currentPrefab.AddComponent<MapBGObjectSpawnObject>();
                    currentPrefab.GetComponent<MapBGObjectSpawnObject>().LoadedInitialize();
                }

                if (currentPrefab.GetComponent<MapBGObject.MapBGObjectParamAnimation>())
                {
                    currentPrefab.AddComponent<MapBGObjectAnimation>();
                    currentPrefab.GetComponent<MapBGObjectAnimation>().LoadedInitialize();
                }

                // The copy takes the active state of the layer's source object.
                currentPrefab.SetActive(((GameObject)configObject.layerData[i].gameObject).activeSelf);

                this.HijackBossAppearSprite(configObject.layerData[i], currentPrefab);
            }

            // Runs once per layer, inside the layer loop, so the children created by earlier
            // layers go through Modification again on each later iteration.
            Modification(true);
        }
    }

    //テキストスプライトに差し替え fang鯖の問題を回避するためのもので通常のマップ側には何もしない
    private void HijackBossAppearSprite(MapBGObjectConfigScriptableObject.MapBGLayerData layerData, GameObject go)
    {
        // Only layers whose source object's name contains "(BossAppear)" are changed. Their
        // "Sprite(BossAppear)" child gets the locale's boss_appear sprite from the "mapbgcommon"
        // bundle.
        if (!layerData.gameObject.name.Contains("(BossAppear)"))
        {
            return;
        }

        var sprObj = Util.FindName(go, "Sprite(BossAppear)");

        if (sprObj == null)
        {
            return;
        }

        var uiSprite = sprObj.GetComponent<UISprite>();

        if (uiSprite == null)
        {
            return;
        }

        var resource = ResourceCache.LoadBundle("mapbgcommon");
        resource.Subscribe(res =>
        {
            if (res == null)
            {
                return;
            }

            res.IncRef();
            uiSprite.atlas = res.FindComponent<UIAtlas>();
            uiSprite.spriteName = ExtHelper.GetSpriteNameBaseOnLocale("boss_appear");
            if (Language.IsEnglish)
            {
                uiSprite.MakePixelPerfect();
                // Example: a sprite whose pixel-perfect size is 256×128 ends up 128×64.
                uiSprite.width /= 2;
                uiSprite.height /= 2;
            }
        });
    }

    /// <summary>
    /// Front children are handled first, then back children. For each child, every MapBGObjectBase
    /// component runs Modification before the child's active flag is applied.
    /// </summary>
    public void Modification(bool onLoadFlag)
    {
        this.activeFlagCache.Clear();

        foreach (Transform child in this.bgFrontPanel.transform)
        {
            foreach (var mapBGObject in child.GetComponents<MapBGObjectBase>())
            {
                mapBGObject.Modification(onLoadFlag);
            }
            UpdateParentObjectActivity(child);
        }

        foreach (Transform child in this.bgBackPanel.transform)
        {
            foreach (var mapBGObject in child.GetComponents<MapBGObjectBase>())
            {
                mapBGObject.Modification(onLoadFlag);
            }
            UpdateParentObjectActivity(child);
        }
    }

    /// <summary>
    /// Example: the child "bgBack_2" uses the key "bgBack_2_active". A stored 0 deactivates it, any
    /// other stored value activates it, and with no variable its active state is left as it is.
    /// Children with the same name share one cached result in a pass.
    /// </summary>
    private void UpdateParentObjectActivity(Transform tf)
    {
        var key = tf.gameObject.name + "_active";
        if (this.activeFlagCache.ContainsKey(key) == false)
        {
            var flag = MapBGManager.ACTIVEFLAG.NOCHANGE;

            if (RogueLib.MapManager.IsEventCommandVariable(key))
            {
                if (RogueLib.MapManager.GetEventCommandVariable(key) == (int)MapBGManager.ACTIVEFLAG.DISABLE)
                {
                    flag = MapBGManager.ACTIVEFLAG.DISABLE;
                }
                else
                {
                    flag = MapBGManager.ACTIVEFLAG.ACTIVE;
                }
            }

            this.activeFlagCache.Add(key, flag);
        }

        if (this.activeFlagCache[key] == MapBGManager.ACTIVEFLAG.ACTIVE)
        {
            tf.gameObject.SetActive(true);
        }
        else if (this.activeFlagCache[key] == MapBGManager.ACTIVEFLAG.DISABLE)
        {
            tf.gameObject.SetActive(false);
        }
    }
}
