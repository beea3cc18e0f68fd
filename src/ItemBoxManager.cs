/*
 * A frame window that lists the user's stack items in a scroll view and rebuilds the list whenever
 * user data changes. Activation subscribes to UserData.OnChange, loads the items and selects the
 * first row; deactivation disposes that subscription, so it expects activation to have run first.
 * ReloadItems picks the items to show, either the user's own or, in debug mode, copies of every
 * template, and Redraw lays them out as pooled clones of itemBase. The click handlers find their
 * item by parsing the id from the clicked button's name.
 */
using UnityEngine;
using RenriRia.CS;
using System;
using UniRx;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Master;

public class ItemBoxManager : FrameWindowBase
{
  public UIScrollView scrollView;

  public UIWidget scrollPanel;

  public ItemBoxItemManager itemBase;

  public GameObject itemNotFound;

  /// <summary>
  /// Rows currently shown, in display order; cleared and rebuilt on each redraw.
  /// </summary>
  private List<ItemBoxItemManager> itemManagers = new List<ItemBoxItemManager>();

  /// <summary>
  /// Only the first redraw resets the scroll position, one frame later; later redraws nudge the
  /// scroll instead.
  /// </summary>
  private bool firstActivate = true;

  /// <summary>
  /// Pool of inactive row objects kept between redraws so they are reused rather than destroyed.
  /// </summary>
  private Stack<GameObject> cache = new Stack<GameObject>();

  private List<UserData.StackItem> items;

  private bool isDebugMode;

  private System.IDisposable userChangeEvent;

  private ItemBoxItemManager selectedItemManager;


  #region implemented abstract members of FrameWindowBase

  public override IObservable<Unit> OnFrameStart(FrameOption opt)
  {
    if (opt != null) {
      opt.Background = "home";

      // Debug mode is set when the frame's URL parameters contain a "debug" key.
      isDebugMode = opt.urlParam.ContainsKey("debug");
    }

    return null;
  }

  public override IObservable<Unit> OnFrameActivate()
  {
    // The template row is kept hidden; every visible row is a clone of it.
    itemBase.gameObject.SetActive(false);
    itemManagers.Clear();

    // Any user data change reloads the list; exceptions from the reload are caught and logged
    // inside the handler rather than thrown into the change notification.
    userChangeEvent = UserData.Instance.OnChange.Subscribe(_ => {
      try {
        this.ReloadItems();
      }
      catch (System.Exception e) {
        Debug.LogError(e);
      }
    });

    this.ReloadItems();
    MonoSingleton<HomeManager>.Instance.fairyManager.Switch(FairyPosition.Front, false);
    MonoSingleton<HomeManager>.Instance.fairyManager.SetText(StringManager.T("Fairy:OPEN_ITEMS"));

    // With no rows nothing is selected here.
    if (itemManagers.Count == 0) return null;
    selectedItemManager = itemManagers[0];
    selectedItemManager.IsSelected = true;

    return null;
  }

  public void ClickItemInfo()
  {
    SoundManager.PlaySE("button_on");
    // Button names have the form "Prefix:id"; int.Parse throws if the part after the colon is not
    // a number, and First throws if no item has that id.
    int _id = int.Parse(UIButton.current.name.Split(':')[1]);
    UserData.StackItem item = items.First(i => i.Id == _id);

    // Needs selectedItemManager set, which activation only does when at least one row exists.
    selectedItemManager.IsSelected = false;
    selectedItemManager = itemManagers.First(i => i.stackItem.Id == _id);
    selectedItemManager.IsSelected = true;

    MonoSingleton<HomeManager>.Instance.fairyManager.SetText(item.Desc);
  }

  public override IObservable<Unit> OnFrameDeactivate()
  {
    MonoSingleton<HomeManager>.Instance.fairyManager.Back();
    // Disposing stops reloads while the window is inactive.
    userChangeEvent.Dispose();

    return null;
  }

  #endregion
  void ReloadItems()
  {
    if (isDebugMode)
    {
      // Each template is round-tripped through JSON into a StackItem; the template id moves to
      // StackItemId, while Id and Num get random values from 0 to 9999.
      items = Master.StackItemTemplate.Dict.Values.Select(it =>
      {
        var si = Newtonsoft.Json.JsonConvert.DeserializeObject<UserData.StackItem>(Newtonsoft.Json.JsonConvert.SerializeObject(it));
        si.StackItemId = si.Id;
        si.Id = UnityEngine.Random.Range(0, 10000);
        si.Num = UnityEngine.Random.Range(0, 10000);
        return si;
      }).ToList();
    }
    else
    {
      // Items of type "permanent" are never listed.
      items = UserData.Instance.StackItems.Values.Where((i) => i.Type != "permanent").ToList();
    }

    Redraw();
  }

  void Redraw()
  {
    // Remove older object
    items.Where((item) =>
    {
      return item.Num == 0;
    }).ToList().ForEach((stackItem) => {
      // Rows whose item count has dropped to zero are destroyed outright instead of going back
      // into the pool.
      var itemManager = itemManagers.Find(x => x.stackItem.Id == stackItem.Id);
      if (itemManager != null)
      {
        Destroy(itemManager.gameObject);
        itemManagers.Remove(itemManager);
      }
    });

    // Every remaining row goes back into the pool, deactivated, and the list is rebuilt from
    // scratch below.
    itemManagers.Where(item => item != null).ToList().ForEach(item => ReleaseCachedObject(item.gameObject));
    itemManagers.Clear();
    int count = 0;

    // Show new items
    var sortedItems = items.Where(it => it.Num > 0).OrderBy(it => it.Order).ToArray();
    // Only items with a positive count are shown, sorted by Order.
    foreach (var stackItem in sortedItems)
    {
      var cachedObject = CreateCachedObject();
      cachedObject.transform.parent = scrollPanel.transform;
      cachedObject.transform.localScale = Vector3.one;
      // Rows stack downward by the collider height under a 35-unit top margin; e.g. with a 63-unit
      // collider the third row (count 2) sits at y = -126 - 35 = -161.
      cachedObject.transform.localPosition = new Vector3(0, count * -cachedObject.GetComponent<BoxCollider>().size.y - (35f));
      cachedObject.SetActive(true);
      ItemBoxItemManager itemManager = cachedObject.GetComponent<ItemBoxItemManager>();
      itemManager.stackItem = stackItem;
      itemManagers.Add(itemManager);
      count++;
    }

    // The empty notice checks the whole item list, so items with a count of zero still hide it.
    itemNotFound.SetActive(items.Count() == 0);

    // Add Premium login Bonus
    if (UserData.Instance.ActivePremiumLoginBonuses != null && UserData.Instance.ActivePremiumLoginBonuses.Count() > 0) {
      // Each active premium login bonus adds one more row showing the stack item with id 2020; its
      // buttons are hidden before stackItem is assigned, and the row's Redraw then sets them again
      // from that item's type.
      foreach(var beatenLogin in UserData.Instance.ActivePremiumLoginBonuses) {
        var cachedObject = CreateCachedObject();
        cachedObject.name = "LoginBonus_" + beatenLogin.Num;
        cachedObject.transform.parent = scrollPanel.transform;
        cachedObject.transform.localScale = Vector3.one;
        cachedObject.transform.localPosition = new Vector3(0, count * -cachedObject.GetComponent<BoxCollider>().size.y - (35f));
        cachedObject.SetActive(true);
        ItemBoxItemManager itemManager = cachedObject.GetComponent<ItemBoxItemManager>();

        var philosophyStone = UserData.Instance.FindStackItemById(2020);
        itemManager.useButton.gameObject.SetActive(false);
        itemManager.probButton.gameObject.SetActive(false);
        itemManager.stackItem = philosophyStone;
        itemManagers.Add(itemManager);
        count++;
      }
    }

    // The panel is 63 units per row plus 35, but at least 704; e.g. 12 rows give 791 and 5 rows
    // give 704.
    var scrollPanelHeight = Mathf.Max(count * 63 + (35), 704);

    // Integer division, so a height of 791 puts the panel at y = -395.
    scrollPanel.transform.localPosition = new Vector3(0, -scrollPanelHeight / 2);
    scrollPanel.height = scrollPanelHeight;
    if (firstActivate)
    {
      firstActivate = false;
      // The reset is delayed by one frame through UniRx DelayFrame.
      Observable.Return(Unit.Default).DelayFrame(1).Subscribe(_ =>
      {
        scrollView.ResetPosition();
      });
    }
    else
    {
      // 初回ではないので、順序がシャッフルされてないことを担保する
      scrollView.Scroll(0.0001f);
    }
  }

  GameObject CreateCachedObject()
  {
    // Takes a pooled row if there is one; otherwise clones the template, and the clone starts
    // inactive because the template was hidden on activation.
    if (cache.Count > 0)
      return cache.Pop();
    return GameObject.Instantiate(itemBase.gameObject);
  }

  void ReleaseCachedObject(GameObject obj)
  {
    obj.SetActive(false);
    cache.Push(obj);
  }

  public void OnUseClick()
  {
    SoundManager.PlaySE("button_on");

    // LoginBonus packet does not send the request
    if ((UIButton.current).name.Contains("Sheet")) {
      return;
    }

    // Same id parsing as ClickItemInfo, with the same exceptions on a bad name or an unknown id.
    int id = int.Parse(UIButton.current.name.Split(':')[1]);
    UserData.StackItem item = items.First(i => i.Id == id);
    // The list is reloaded here only when the use reports success.
    UserData.Instance.UseItem(item, true).Subscribe(used =>
    {
      if (used)
        this.ReloadItems();
    });
  }

  public void OnItemClick()
  {
    SoundManager.PlaySE("button_on");

    int id = int.Parse(UIButton.current.name.Split(':')[1]);
    UserData.StackItem item = items.First(i => i.Id == id);
    // The observable returned by UseItem is not subscribed here, and this handler never reloads
    // the list.
    UserData.Instance.UseItem(item, true);
  }

  public void OnProbClick()
  {
    SoundManager.PlaySE("button_on");

    int id = int.Parse(UIButton.current.name.Split(':')[1]);
    UserData.StackItem item = items.First(i => i.Id == id);
    // The probability page is chosen by "TICKET" plus the template id, e.g. template 12 gives
    // "TICKET12".
    var kind = "TICKET" + item.StackItemId;
    var probUrl = WebApiManager.BuildBackendUrl("/info/lot_probability", new Dictionary<string, string>
    {
      { "kind", kind },
    });

    MonoSingleton<HomeManager>.instance.OpenWebView(probUrl, StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_GACHA_PROBABILITIES"));
  }

  public void ClickBack()
  {
    // Going back is handed to the home manager's hill panel.
    MonoSingleton<HomeManager>.Instance.panelManager.Hill.ClickBack();
  }

}
