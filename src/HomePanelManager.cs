/*
 * Drives navigation between home menu panels, which are fixed panels, frames loaded by URL and
 * modals, by building one DOTween sequence per switch. OpenPanel picks a transition, locks the
 * screen, runs AnimateOut, swaps panels, backgrounds, header and fairy, starts and activates the
 * new frame through IFrameWindow observables, runs AnimateIn and unlocks. OpenUrl and OpenModal
 * register panels before opening them, and CloseModal reopens the previous History entry. The lock
 * is a set of owner objects shared with the transitions.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;

using static WindowManager;

using DG.Tweening;
using UniRx;
using SLua;

/// メニュー制御クラス

[CustomLuaClass]
public class HomePanelManager : MonoBehaviour
{
  /// <summary>
  /// Matched case-insensitively against panel names in Start; when empty or unmatched, the first
  /// entry of Panels is the default. CloseModal also pushes it when History empties.
  /// </summary>
  public string defaultPanelId;

  public HomePanelBackground[] Backgrounds;
  public HomeTransition[] Transitions;
  public HomePanel[] Panels;

  public UISprite LockerSprite;
  public UISprite ExtraFade;
  public UIPanel BackgroundPanel;

  public HillManager Hill;

  public HomePanel CurrentPanel { get; private set; }
  public HomePanel DefaultPanel { get; private set; }

  public bool IsBackButtonEnable
  {
    get { return Hill.BackButton.isEnabled; }
    set { Hill.BackButton.isEnabled = value; }
  }

  /// <summary>
  /// False until SetInitialized or the first OpenPanel; while false a switch uses the "default"
  /// transition, skips AnimateOut and runs AnimateIn with skip.
  /// </summary>
  bool initialized;
  /// <summary>
  /// Frames holds panels loaded by OpenUrl and Modals those from OpenModal; both are searched after
  /// Panels and lose entries in DestroyFrame.
  /// </summary>
  List<HomePanel> Frames = new List<HomePanel>();
  List<HomePanel> Modals = new List<HomePanel>();
  Tweener HeaderTween;
  
  /// <summary>
  /// Each OpenPanel that gets past the name checks appends the selected name, including reopens
  /// from CloseModal.
  /// </summary>
  List<string> History = new List<string>();

  // lock screen
  List<object> Lock = new List<object>();

  public void Start()
  {
    if (!string.IsNullOrEmpty(defaultPanelId))
    {
      DefaultPanel = Panels.FirstOrDefault(x => x.Name.ToLower() == defaultPanelId.ToLower());
    }

    if (DefaultPanel == null)
    {
      // First throws if Panels is empty.
      DefaultPanel = Panels.First();
    }

    foreach (var panel in Panels)
    {
      if (panel != DefaultPanel)
      {
        panel.Panel.gameObject.SetActive(false);
      }
    }

    foreach (var background in Backgrounds)
    {
      background.GameObject.SetActive(false);
    }

    LockerSprite.gameObject.SetActive(false);
    // The tint makes the lock overlay visible for debugging; the sprite stays inactive until a
    // lock is taken.
    if (Configure.GetBool("Home.Panel.ShowLocker", false)) {
      LockerSprite.color = new Color(0, 0.5f, 1.0f, 0.25f);
    }
  }

  public void SetInitialized()
  {
    initialized = true;
  }

  public Tween Open(string name, bool skip = false, Action callback = null)
  {
    return OpenPanel(name, skip, modal: false, back: false, callback: callback);
  }

  Tween OpenPanel(string name, bool skip = false, bool modal = false, bool back = false, Action callback = null)
  {
    // Lookup order is Panels, then Frames, then Modals, each case-insensitive; the first match
    // wins.
    var selected = Panels.FirstOrDefault(x => x.Name.ToLower() == name.ToLower());

    if (selected == null)
    {
      selected = Frames.FirstOrDefault(x => x.Name.ToLower() == name.ToLower());
    }
    if (selected == null)
    {
      selected = Modals.FirstOrDefault(x => x.Name.ToLower() == name.ToLower());
    }

    if (selected == null)
    {
      // Unknown names and the current panel both return null, so no callback runs and callers must
      // accept a null tween.
      return null;
    }

    // Do nothing if panel is not changed
    if (selected == CurrentPanel)
    {
      return null;
    }

    if (!string.IsNullOrEmpty(selected.SoundEffect))
    {
      SoundManager.PlaySE(selected.SoundEffect);
    }

    // 遷移
    string transitionId = selected.Transition;

    if (CurrentPanel != null)
    {
      // Returning to the default panel reuses the leaving panel's transition, as does leaving any
      // panel whose name contains "(Clone)"; going from a "top" panel back to default thus
      // animates with "top".
      transitionId = (selected == DefaultPanel) ? CurrentPanel.Transition : transitionId;
      if (CurrentPanel.Name.Contains("(Clone)")) {
        transitionId = CurrentPanel.Transition;
      }
    }
    if (!initialized)
    {
      transitionId = "default";
    }

    History.Add(selected.Name);

    // If no transition matches, the sequence holds only the lock, swap, callback and unlock steps
    // with no animation.
    var transition = Transitions.FirstOrDefault(x => x.Name.ToLower() == transitionId.ToLower());
    var oldPanel = CurrentPanel;

    if (Configure.GetBool("Home.Panel.Log", false))
    {
      Debug.Log("OpenPanel " + (CurrentPanel != null ? CurrentPanel.Name : string.Empty) + " -> " + selected.Name + " (" + transitionId + ")");
    }

    var seq = DOTween.Sequence();
    // 遷移中はロックする
    seq.AppendCallback(() => { LockScreen(this); });

    // ヘッダーの表示・非表示
    var show = selected != null ? selected.ShowHeader : HeaderMode.Hidden;
    // Summon moves the header off to y = 170 after 0.75 s, outside the swap; Visible and Hidden
    // are handled inside the swap callback.
    if (show == HeaderMode.Summon)
    {
      if (HeaderTween != null)
      {
        HeaderTween.Kill();
      }
      HeaderTween = MonoSingleton<HomeManager>.Instance.panelHeader.transform.DOLocalMoveY(170, skip ? 0.0f : 0.3f).SetDelay(0.75f);
    }

    // トランジション
    if (transition != null && initialized)
    {
      if (!selected.SkipInAnimation)
      {
        seq.Append(transition.Transition.AnimateOut(oldPanel, selected, skip));
      }
      else
      {
        seq.Append(transition.Transition.AnimateOut(oldPanel, selected, true));
        // SkipInAnimation acts once: it forces an instant AnimateOut and is then cleared.
        selected.SkipInAnimation = false;
      }
    }

    // Hide old panel and show new panel
    seq.AppendCallback(() =>
    {
      // フレーム切替処理
      bool hasSameBackground = false;
      if (CurrentPanel != null)
      {
        // Leaving "Home" for a panel whose transition is "top" keeps Home active, its frame
        // undeactivated and its background shown.
        if (!(CurrentPanel.Name == "Home" && selected.Transition == "top"))
        {
          CurrentPanel.Panel.gameObject.SetActive(false);

          // もしCurrentPanelがモーダルなら、終了時に自壊
          if (CurrentPanel.AutoDestroy && !modal)
          {
            var leaving = CurrentPanel;
            // Leaving an AutoDestroy panel for a non-modal removes it from Frames or Modals and
            // destroys its GameObject once deactivation has emitted.
            DeactivateFrame(leaving).SelectMany(_ => DestroyFrame(leaving)).Subscribe();
          }
          else if (!modal)
          {
            // Opening a modal only hides the current panel; its frame is neither deactivated nor
            // destroyed.
            DeactivateFrame(CurrentPanel);
          }

          // 新旧のバックグラウンドを比較してレイアウトを更新しない場合
          hasSameBackground = CurrentPanel.Background == selected.Background;
          {
            // 旧バックグラウンド削除
            if (!hasSameBackground && !string.IsNullOrEmpty(CurrentPanel.Background))
            {
              var oldBackground = Backgrounds.FirstOrDefault(x => x.Name.ToLower() == CurrentPanel.Background.ToLower());
              if (oldBackground != null)
              {
                oldBackground.GameObject.SetActive(false);
              }
            }
          }
        }
      }

      // 表示状態を更新
      CurrentPanel = selected;
      // Panels using the "background" transition keep the alpha the crossfade sets; every other
      // panel forces the background opaque.
      if (CurrentPanel.Transition != "background")
      {
        BackgroundPanel.alpha = 1.0f;
      }

      MonoSingleton<HomeManager>.Instance.panelHeader.SetActive(true);
      // ヘッダの表示非表示
      if (show == HeaderMode.Visible)
      {
        if (HeaderTween != null)
        {
          HeaderTween.Kill();
        }
        HeaderTween = MonoSingleton<HomeManager>.Instance.panelHeader.transform.DOLocalMoveY(0, skip ? 0.0f : 0.5f).SetDelay(0.3f);
      }
      else if (show == HeaderMode.Hidden)
      {
        if (HeaderTween != null)
        {
          HeaderTween.Kill();
        }
        HeaderTween = MonoSingleton<HomeManager>.Instance.panelHeader.transform.DOLocalMoveY(170, skip ? 0.0f : 0.3f);
      }

      // フェアリー移動
      if (CurrentPanel.Fairy != FairyPosition.None)
      {
        MonoSingleton<HomeManager>.Instance.fairyManager.Switch(CurrentPanel.Fairy);
      }
      else
      {
        MonoSingleton<HomeManager>.Instance.fairyManager.Switch(FairyPosition.Hidden);
      }

      // 新ページ表示
      CurrentPanel.Panel.gameObject.GetComponent<UIPanel>().alpha = 0.0001f; // unityバグ対応。alpha=0でAwakeすると不具合。
      CurrentPanel.Panel.gameObject.SetActive(true);

      // 新旧のバックグラウンドを比較してレイアウトを更新しない場合
      if (!hasSameBackground && !string.IsNullOrEmpty(CurrentPanel.Background))
      {
        var newBackground = Backgrounds.FirstOrDefault(x => x.Name.ToLower() == CurrentPanel.Background.ToLower());
        if (newBackground != null)
        {
          newBackground.GameObject.SetActive(true);
        }
      }

      // フレーム表示
      var opening = StartFrame(CurrentPanel);
      // Reopening through CloseModal only runs OnFrameStart; otherwise activation is chained after
      // start, and the panel is shown at full alpha only after both emit.
      if (!back)
      {
        opening = opening.SelectMany(ActivateFrame(CurrentPanel));
      }

      opening.Subscribe(_ =>
        {
          CurrentPanel.Panel.gameObject.GetComponent<UIPanel>().alpha = 1f;
          // The Lua hook runs after the frame is visible and receives the selected panel.
          ScriptMachine.Instance.ExecuteSafe("Hooks.OnPushFrame", selected);
        });
    });

    if (callback != null)
    {
      seq.AppendCallback(() => { callback(); });
    }

    // アニメーション
    if (transition != null)
    {
      seq.Append(transition.Transition.AnimateIn(oldPanel, selected, skip || !initialized));
    }
    // This removes only the manager's own lock entry; transitions release theirs.
    seq.AppendCallback(() => { UnlockScreen(this); });


    // Any call past the name checks marks initialization, so only the first switch uses the
    // "default" rules.
    initialized = true;

    return seq;
  }

  public IObservable<GameObject> OpenUrl(string url, String background = "", string transition = "default", HillMode mode = HillMode.Home)
  {
    // Relative URLs resolve against the custom base URI, so "shop" becomes path "/shop" and panel
    // name "shop"; absolute http or https URLs keep their scheme.
    var uri = new Uri(new Uri("dragonfang:///"), url);

    if (uri.Scheme == "http" || uri.Scheme == "https")
    {
      var query = DfangUtil.ParseQueryString(uri.Query);
      var target = query.Get("_target", string.Empty);
      // _target=blank opens the URL outside the app; otherwise it opens in the web view, titled by
      // the unescaped "title" query value or a localized default.
      if (target == "blank")
      {
        Application.OpenURL(url);
      }
      else
      {
        var title = Uri.UnescapeDataString(query.Get("title", StringManager.T("System:PORTAL_INFORMATION")));
        MonoSingleton<HomeManager>.instance.OpenWebView(url, title);
      }
      // Web links emit a single null GameObject at once.
      return Observable.Return((GameObject)null);
    }
    else
    {
      var panelName = uri.LocalPath.Substring(1);
      var subject = new AsyncSubject<GameObject>();
      // skip open if panel already exists
      if (Frames.Any(x => x.Name.ToLower() == panelName.ToLower()))
      {
        // If a frame with that name is already registered, the returned subject never emits or
        // completes.
        return subject;
      }

      // The header mode comes from the transition name: "top" shows it, "summon" uses Summon,
      // anything else hides it.
      var showHeader = HeaderMode.Hidden;
      if (transition.ToLowerInvariant() == "top")
        showHeader = HeaderMode.Visible;
      if (transition.ToLowerInvariant() == "summon")
        showHeader = HeaderMode.Summon;

      // The loaded prefab is placed beside this manager at unit scale and zero position,
      // registered as an AutoDestroy frame and opened; the subject emits after OpenPanel is
      // called.
      ResourceCache.Create<GameObject>(panelName)
        .Subscribe(panel =>
          {
            panel.SetActive(false);
            panel.transform.parent = transform.parent;
            panel.transform.localScale = Vector3.one;
            panel.transform.localPosition = Vector3.zero;

            Frames.Add(new HomePanel { Name = panelName, Panel = panel.GetComponent<UIPanel>(), Background = background, Transition = transition, ShowHeader = showHeader, AutoDestroy = true, HillMode = mode });
            OpenPanel(panelName);

            subject.OnNext(panel);
            subject.OnCompleted();
          });
      return subject;
    }
  }

  public Tween OpenModal(GameObject panel, string background = "", string transition = "default", bool skipInAnim = false, HillMode mode = HillMode.Home)
  {
    var panelName = panel.name;
    panel.SetActive(false);
    // The key is the GameObject's name, and modal:true keeps the current panel from being
    // deactivated or destroyed.
    Modals.Add(new HomePanel { Name = panelName, Panel = panel.GetComponent<UIPanel>(), Background = background, Transition = transition, AutoDestroy = true, SkipInAnimation = skipInAnim, HillMode = mode });
    return OpenPanel(panelName, modal: true);
  }

  public Tween CloseModal()
  {
    // Drops the newest entry; if that empties History, the default id is pushed so the reopen has
    // a target. OpenPanel then appends the reopened name again.
    History.Pop();

    // 空ならaddしとく。
    if (History.Count <= 0)
    {
      History.Add(defaultPanelId);
    }
    return OpenPanel(History.Last(), back: true);
  }

  public Tween Close(bool skip = false)
  {
    // Skipped closes keep History, so CloseModal can still walk back through it.
    if (!skip)
    {
      // 普通にスクリプト側でホームに戻るときはスキップしない→履歴を消す。
      History.Clear();
    }

    return OpenPanel(DefaultPanel.Name, skip);
  }

  public void LockScreen(object locker)
  {
    // Repeated locks by one owner add nothing, so one UnlockScreen releases that owner however
    // often it locked.
    if (!Lock.Contains(locker))
    {
      Lock.Add(locker);
      LockerSprite.gameObject.SetActive(true);
    }
  }

  public bool UnlockScreen(object locker)
  {
    if (Lock.Contains(locker))
    {
      Lock.Remove(locker);

      // The sprite hides only when the last owner releases; owners not holding the lock get false
      // and change nothing.
      if (Lock.Count == 0)
      {
        LockerSprite.gameObject.SetActive(false);
      }
      return true;
    }
    return false;
  }

  #region private

  IObservable<Unit> StartFrame(HomePanel frame)
  {
    IObservable<Unit> start = null;
    // Panels without an IFrameWindow component get the immediate value from wrap, so chaining
    // still works.
    var frameWindow = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
    if (frameWindow != null)
    {
      start = frameWindow.OnFrameStart();
    }
    // なにも処理していない場合は適当にアクションを返す。
    return wrap(start);
  }

  IObservable<Unit> ActivateFrame(HomePanel frame)
  {
    IObservable<Unit> activate = null;
    var frameWindow = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
    if (frameWindow != null)
    {
      activate = frameWindow.OnFrameActivate();
    }

    var opening = wrap(activate);
    opening.Subscribe(_ =>
      {
        // Activation sets the panel active again only after OnFrameActivate emits.
        frame.Panel.gameObject.SetActive(true);
      });
    return opening;
  }

  IObservable<Unit> DeactivateFrame(HomePanel frame)
  {
    IObservable<Unit> deactivate = null;
    var frameWindow = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
    if (frameWindow != null)
    {
      deactivate = frameWindow.OnFrameDeactivate();
      ScriptMachine.Instance.ExecuteSafe("Hooks.OnFrameDeactivate", frame);
    }


    // Shared, so a caller that chains on it does not run the frame's deactivation a second time.
    var ending = wrap(deactivate).Replay(1);
    ending.Subscribe(_ =>
    {
      // The message goes out before the panel is hidden, and panels without a receiver are
      // ignored.
      frame.Panel.SendMessage("BeforeFrameDeactive", SendMessageOptions.DontRequireReceiver);
      frame.Panel.gameObject.SetActive(false);
    });
    ending.Connect();
    return ending;
  }

  IObservable<Unit> DestroyFrame(HomePanel frame)
  {
    if (Frames.Contains(frame))
    {
      Frames.Remove(frame);
    }
    if (Modals.Contains(frame))
    {
      Modals.Remove(frame);
    }

    IObservable<Unit> finish = null;
    var frameWindow = frame.Panel.GetComponent(typeof(IFrameWindow)) as IFrameWindow;
    if (frameWindow != null)
    {
      finish = frameWindow.OnFrameFinish();
      ScriptMachine.Instance.ExecuteSafe("Hooks.OnFrameFinish", frame);
    }

    var fin = wrap(finish);
    fin.Subscribe(_ =>
      {
        // The GameObject is destroyed only after OnFrameFinish emits; the lists are already
        // updated at that point.
        Destroy(frame.Panel.gameObject);
      });
    return fin;
  }

  IObservable<Unit> wrap(IObservable<Unit> observable)
  {
    // A null source becomes one immediate Unit, so SelectMany chains and subscribers always get a
    // value.
    return observable == null ? Observable.Return(Unit.Default) : observable;
  }
  #endregion
}
