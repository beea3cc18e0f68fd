/*
 * Keeps a stack of UI frames, with index 0 as the top, and moves panels on and off it through
 * chained observables that start, activate, slide, deactivate and destroy them while switching a
 * named background widget. Push and pop chains are replayed and connected at once, so they run
 * even when the caller ignores the result, and UpdateBackKey ties the stack depth to the back
 * buttons and the GameManager UI. A counted lock adds a full-screen overlay that catches taps.
 * Static wrappers send Lua calls to the singleton instance, load panels by URL through
 * ResourceCache, and run modal frames that wait on a static flag until CloseModalFrame sets it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using System.Linq;
using DG.Tweening;
using SLua;

[CustomLuaClass]
public class WindowManager :  MonoSingleton<WindowManager> {
  /// <summary>
  /// Pairs a panel with the option it was pushed with; Background, BasePosition, Style and
  /// FrameType are read again by later transitions and by DestroyFrame.
  /// </summary>
  public class FrameInfo {
    public GameObject Panel;
    public FrameOption Option;
  }
  /// <summary>
  /// Holds the callbacks of the most recent lock only: DoLockScreen replaces it on every call and
  /// DoUnlockScreen resets it after each unlock.
  /// </summary>
  public class LockScreenOption {
    public bool UnlockOnTap;
    public Action OnClick;
    public Action OnUnlock;
  }
  /// <summary>
  /// Optional component on a panel; the manager waits for the first value of each returned
  /// observable before its next step, and panels without it go straight on through wrap.
  /// </summary>
  public interface IFrameWindow {
    IObservable<Unit> OnFrameStart(FrameOption opt = null);
    IObservable<Unit> OnFrameActivate();
    IObservable<Unit> OnFrameDeactivate();
    IObservable<Unit> OnFrameFinish();
  }
  public GameObject rootWindow;
  public GameObject rootWindowCenter;
  /// <summary>
  /// Each widget name must contain a colon, and the text after the first one becomes the dictionary
  /// key, e.g. "bg:home" is stored as "home"; a name without a colon makes the [1] index in Start
  /// throw.
  /// </summary>
  public UIWidget[] backgrounds;
  public GameObject mainBg;
  public UIWidget ScreenBorder;
  public UIButton backButton;
  Color curBackgroundColor = Color.white;
  Dictionary<string, UIWidget> backgroundDict = new Dictionary<string, UIWidget>();
  string curBackground;
  /// <summary>
  /// Push inserts at 0 and pop removes at 0, so a count above 1 means a frame lies beneath the
  /// visible one.
  /// </summary>
  List<FrameInfo> frameStack = new List<FrameInfo>();
  GameObject screenLocker = null;
  /// <summary>
  /// Counts nested locks; the overlay is shown when a lock arrives at zero and hidden once unlocks
  /// bring the count to zero or below.
  /// </summary>
  int screenLockCount = 0;
  LockScreenOption lockScreenOption;
  /// <summary>
  /// Static and shared by every ShowModalFrame call; each call clears it and the waiting chain
  /// polls it every frame.
  /// </summary>
  static bool modalClosed;

  /// <summary>
  /// A fresh object per call, so callers may change it without affecting other frames.
  /// </summary>
  public static FrameOption GetDefaultOption() {
    FrameOption opt = new FrameOption();
    opt.Style = TransitionStyle.Slide;
    opt.BackgroundColor = Color.white;
    return opt;
  }

  void Start() {
    foreach(UIWidget wgt in backgrounds) {
      string name = wgt.name.Split(':')[1];
      backgroundDict[name] = wgt;
    }
  }

  /// <summary>
  /// Records a bare panel as the base frame only on an empty stack; it is not parented, started or
  /// animated, and the count of 1 leaves the back key hidden.
  /// </summary>
  public void DoPushDummyFrame(string url) {
    if(frameStack.Count() > 0) return;
    FrameOption opt = GetDefaultOption();
    opt.Name = url;
    var go = new GameObject();
    go.AddComponent<UIPanel>();
    go.AddComponent<DummyFrame>();
    frameStack.Add(new FrameInfo{ Panel = go, Option = opt });
  }

  /// <summary>
  /// Registers an existing panel as the base frame on an empty stack; BasePosition is saved so
  /// DestroyFrame can move it back into place instead of destroying it.
  /// </summary>
  public void DoPushOldTypeFrame(GameObject panel, FrameOption opt = null) {
    if(frameStack.Count() > 0) return;
    if(opt == null) opt = GetDefaultOption();
    opt.FrameType = FrameType.OldType;
    opt.BasePosition = panel.transform.localPosition;
    opt.Background = "home";
    frameStack.Add(new FrameInfo{ Panel = panel, Option = opt });
  }

  public IObservable<Unit> DoPushFrame(GameObject panel, FrameOption opt) {
    var observable = Observable.Create<Unit>(observer => {
      if(opt == null) opt = GetDefaultOption();

      FrameInfo oldFrame = null;

      // The current top is captured before the insert so it can be slid out and deactivated
      // afterwards.
      if(frameStack.Count() > 0) {
        oldFrame = frameStack[0];
      }

      panel.transform.parent = rootWindow.transform;
      panel.transform.localScale = Vector3.one;
      panel.transform.localPosition = Vector3.zero;
      ResizeBorder(panel);

      var newFrame = new FrameInfo{ Panel = panel, Option = opt };
      // Inserted before the hooks run, so during StartFrame and ActivateFrame the new frame is
      // already frameStack[0] and UpdateBackKey counts it.
      frameStack.Insert(0, newFrame);

      // Runs start, then activate (which shows the panel), then Fadein, which over 0.2 seconds
      // slides the new panel in from +2500 and the old one out to -2500.
      var deactivate = StartFrame(newFrame)
        .SelectMany(ActivateFrame(newFrame))
        .Do(_ => {
          // A frame with no background inherits the one below, e.g. "home"; Fadein then finds the
          // name unchanged and at most tweens the color.
          if(newFrame.Option.Background == null && oldFrame != null) {
            newFrame.Option.Background = oldFrame.Option.Background;
          }
        })
        .SelectMany(Fadein(newFrame, oldFrame));

      // The old frame is deactivated only after Fadein, so both panels stay visible during the
      // slide.
      var deactivate0 = (oldFrame != null)
        ? DeactivateFrame(oldFrame)
        : Observable.Return(Unit.Default);

      return deactivate.SelectMany(deactivate0).Subscribe(_ => {
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnPushFrame", newFrame);
        observer.OnNext(Unit.Default);
        observer.OnCompleted();
      });
    }).ScreenLock().Replay (1);
    observable.Connect().AddTo(gameObject);
    return observable.AsObservable();
  }

  public IObservable<Unit> DoPopFrame(FrameOption opt) {
    var observable = Observable.Create<Unit>(observer => {
      if(opt == null) opt = GetDefaultOption();

      // With nothing to pop, the sequence completes at once without touching any panel or the back
      // key.
      if(frameStack.Count() == 0) {
        observer.OnNext(Unit.Default);
        observer.OnCompleted();
        return Disposable.Empty;
      }

      var oldFrame = frameStack[0];
      // Removed before any transition so the count read by UpdateBackKey and the hooks already
      // excludes the leaving frame.
      frameStack.RemoveAt(0);

      oldFrame.Panel.SendMessage("BeforeFrameFinish", SendMessageOptions.DontRequireReceiver);

      var trans = Observable.Return(Unit.Default);

      FrameInfo newFrame = null;
      if(frameStack.Count() > 0) {
        newFrame = frameStack[0];
        // The revealed frame is activated before the leaving one slides, so it is visible during
        // Fadeout.
        trans = trans.SelectMany(ActivateFrame(newFrame));
      }

      if(oldFrame != null) {
        // Fadeout uses the leaving frame's style: it slides out to +2500 while the revealed frame
        // comes in from -2500, then it is deactivated and destroyed.
        trans = trans.SelectMany(Fadeout(newFrame, oldFrame))
          .SelectMany(DeactivateFrame(oldFrame))
          .SelectMany(DestroyFrame(oldFrame));
      }

      return trans.Subscribe(_ => {
        // Called again because ActivateFrame, which also updates the back key, only ran when a
        // frame remained.
        UpdateBackKey();
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnPopFrame", oldFrame);
        observer.OnNext(_);
        observer.OnCompleted();
      });
    }).ScreenLock().Replay (1);
    observable.Connect().AddTo(gameObject);
    return observable.AsObservable();
  }

  /// <summary>
  /// Copies the screen border size onto a child named "Border"; e.g. a 720x1280 border gives a
  /// 720x911 child, and with a Top pivot it is raised by 911/2 = 455 in integer division.
  /// </summary>
  public void ResizeBorder(GameObject panel) {
    if(ScreenBorder == null) return;
    var trans = panel.transform.FindChild("Border");
    if(trans == null) return;
    var wgt = trans.GetComponent<UIWidget>();
    if(wgt == null) return;
    wgt.width = ScreenBorder.width;
    wgt.height = ScreenBorder.height;
    if(ScreenBorder.height > 1100) {
      wgt.height = 911;
    }
    if(wgt.rawPivot == UIWidget.Pivot.Top) {
      wgt.transform.localPosition = ScreenBorder.transform.localPosition + new Vector3(0, wgt.height/2);
    }else{
      wgt.transform.localPosition = ScreenBorder.transform.localPosition;
    }
  }

  /// <summary>
  /// Runs synchronously: the stack is emptied at once while only the top frame animates out and the
  /// rest are finished and destroyed without a transition; UpdateBackKey is not called.
  /// </summary>
  public void DoClearAllFrame(FrameOption opt) {
    if(opt == null) opt = GetDefaultOption();
    var first = true;
    while(frameStack.Count() > 0) {
      var frame = frameStack[0];
      frame.Panel.SendMessage("BeforeFrameFinish", SendMessageOptions.DontRequireReceiver);
      if(first) {
        // With no incoming frame Fadeout leaves the background as it is and just slides this panel
        // to +2500.
        Fadeout(null, frame).SelectMany(DeactivateFrame(frame)).SelectMany(DestroyFrame(frame)).Subscribe(_ => {});
        first = false;
      }else {
        DestroyFrame(frame).Subscribe(_ => {});
      }
      frameStack.RemoveAt(0);
    }
  }

  /// <summary>
  /// Unlike the other lifecycle helpers, OnFrameStart is called right away when the chain is built,
  /// not on subscription.
  /// </summary>
  IObservable<Unit> StartFrame(FrameInfo frame) {
    IObservable<Unit> r = null;
    var comp = frame.Panel.GetComponent(typeof (IFrameWindow)) as IFrameWindow;
    if(comp != null) {
      r = comp.OnFrameStart(frame.Option);
    }
    return wrap(r);
  }

  /// <summary>
  /// The Lua hook runs right after OnFrameActivate is called, but the panel is activated and the
  /// back key updated only when that observable first emits.
  /// </summary>
  IObservable<Unit> ActivateFrame(FrameInfo frame) {
    return Observable.Create<Unit>(o => {
      IObservable<Unit> ret = null;
      var comp = frame.Panel.GetComponent(typeof (IFrameWindow)) as IFrameWindow;
      if(comp != null) {
        ret = comp.OnFrameActivate();
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnFrameActivate", frame);
      }
      return wrap(ret).Subscribe(_ => {
        frame.Panel.SetActive(true);
        UpdateBackKey();
        o.OnNext(Unit.Default);
        o.OnCompleted();
      });
    });
  }

  /// <summary>
  /// Example: pushing onto one base frame gives a count of 2, so the back buttons show, the
  /// GameManager UI is hidden and waitFromLuaCoroutine is set; dropping back to 1 reverses this and
  /// resets to the main background in white.
  /// </summary>
  void UpdateBackKey() {
    var homeMgr = MonoSingleton<HomeManager>.instance;
    if(homeMgr != null) {
      if(frameStack.Count() > 1) {
        homeMgr.SetBackButton(true);
      }else{
        homeMgr.SetBackButton(false);
      }
    }
    if(MonoSingleton<GameManager>.HasInstance) {
      var instance = MonoSingleton<GameManager>.instance;
      if(frameStack.Count() > 1) {
        instance.waitFromLuaCoroutine = true;
        instance._uiController.SetActiveUI(false);
      }else{
        instance.waitFromLuaCoroutine = false;
        instance._uiController.SetActiveUI(true);
        DoChangeBackground((string)null, Color.white);
      }
    }
    if(backButton != null) backButton.gameObject.SetActive((frameStack.Count() > 1));
  }

  /// <summary>
  /// Goes through the static PopFrame, so an open dialog is closed before any frame is popped.
  /// </summary>
  public void OnBackKeyPushed() {
    PopFrame(null);
  }

  /// <summary>
  /// BeforeFrameDeactive is sent only after the component's observable emits, just before the panel
  /// is hidden.
  /// </summary>
  IObservable<Unit> DeactivateFrame(FrameInfo frame) {
    return Observable.Create<Unit>(observer => {
      IObservable<Unit> r = null;
      var comp = frame.Panel.GetComponent(typeof (IFrameWindow)) as IFrameWindow;
      if(comp != null) {
        r = comp.OnFrameDeactivate();
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnFrameDeactivate", frame);
      }
      return wrap(r).Subscribe(_ => {
        frame.Panel.SendMessage("BeforeFrameDeactive", SendMessageOptions.DontRequireReceiver);
        frame.Panel.SetActive(false);
        observer.OnNext(Unit.Default);
        observer.OnCompleted();
      });
    });
  }

  /// <summary>
  /// Old-type panels are kept: they are placed 1200 to the right and their TweenPosition is reset
  /// to slide back to BasePosition, so such a panel must carry a TweenPosition. Other panels are
  /// destroyed unless DontDestroy is set.
  /// </summary>
  IObservable<Unit> DestroyFrame(FrameInfo frame) {
    return Observable.Create<Unit>(observer => {
      IObservable<Unit> r = null;
      var comp = frame.Panel.GetComponent(typeof (IFrameWindow)) as IFrameWindow;
      if(comp != null) {
        r = comp.OnFrameFinish();
        ScriptMachine.Instance.ExecuteSafe("Hooks.OnFrameFinish", frame);
      }
      return wrap(r).Subscribe(_ => {
        if(frame.Option.FrameType == FrameType.OldType) {
          frame.Panel.transform.localPosition = frame.Option.BasePosition + new Vector3(1200, 0);
          var tp = frame.Panel.GetComponent<TweenPosition>();
          tp.from = frame.Option.BasePosition + new Vector3(1200, 0);
          tp.to = frame.Option.BasePosition;
          tp.ResetToBeginning();
        }
        if(!frame.Option.DontDestroy && frame.Option.FrameType != FrameType.OldType) {
          UnityEngine.GameObject.Destroy(frame.Panel);
        }
        observer.OnNext(Unit.Default);
        observer.OnCompleted();
      });
    });
  }

  /// <summary>
  /// The background switches before the slide starts; the style comes from the incoming frame, None
  /// snaps both panels to their base positions at once, and any other style throws when subscribed.
  /// </summary>
  IObservable<Unit> Fadein(FrameInfo newFrame, FrameInfo oldFrame) {
    return Observable.Create<Unit>(observer => {
      float duration = 0.2f;
      DoChangeBackground(newFrame);
      TransitionStyle style = newFrame != null ? newFrame.Option.Style : TransitionStyle.Slide;
      switch(style) {
      case TransitionStyle.Slide: {
          if(newFrame != null) {
            newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3(2500, 0);
            TweenPosition.Begin(newFrame.Panel, duration, newFrame.Option.BasePosition + new Vector3(0, 0));
          }
          if(oldFrame != null) {
            oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3(0, 0);
            TweenPosition.Begin(oldFrame.Panel, duration, oldFrame.Option.BasePosition + new Vector3(-2500, 0));
          }
          // Completion waits out the same 0.2 second duration given to the tweens.
          return Observable.Return(new Unit()).Delay(TimeSpan.FromSeconds(duration)).Subscribe(_ => {
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
          });
        }
      case TransitionStyle.None: {
          if(newFrame != null) {
            newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3(0, 0);
          }
          if(oldFrame != null) {
            oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3(0, 0);
          }
          return Observable.Return(new Unit()).Subscribe(_ => {
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
          });
        }
      default:
        throw new Exception();
      }
    });
  }

  /// <summary>
  /// Mirrors Fadein in the other direction and takes its style from the leaving frame; a null
  /// incoming frame is allowed.
  /// </summary>
  IObservable<Unit> Fadeout(FrameInfo newFrame, FrameInfo oldFrame) {
    return Observable.Create<Unit>(observer => {
      float duration = 0.2f;
      DoChangeBackground(newFrame);
      TransitionStyle style = oldFrame != null ? oldFrame.Option.Style : TransitionStyle.Slide;
      switch(style) {
      case TransitionStyle.Slide: {
          if(newFrame != null) {
            newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3(-2500, 0);
            TweenPosition.Begin(newFrame.Panel, duration, newFrame.Option.BasePosition + new Vector3(0, 0));
          }
          if(oldFrame != null) {
            oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3(0, 0);
            TweenPosition.Begin(oldFrame.Panel, duration, oldFrame.Option.BasePosition + new Vector3(2500, 0));
          }
          return Observable.Return(new Unit()).Delay(TimeSpan.FromSeconds(duration)).Subscribe(_ => {
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
          });
        }
      case TransitionStyle.None: {
          if(newFrame != null) {
            newFrame.Panel.transform.localPosition = newFrame.Option.BasePosition + new Vector3(0, 0);
          }
          if(oldFrame != null) {
            oldFrame.Panel.transform.localPosition = oldFrame.Option.BasePosition + new Vector3(0, 0);
          }
          return Observable.Return(new Unit()).Subscribe(_ => {
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
          });
        }
      default:
        throw new Exception();
      }
    });
  }

  /// <summary>
  /// A null frame leaves the current background unchanged.
  /// </summary>
  void DoChangeBackground(FrameInfo frame) {
    if(frame == null)
      return;
    DoChangeBackground(frame.Option.Background, frame.Option.BackgroundColor);
  }

  /// <summary>
  /// Switching "a" to "b" puts "a" at depth 0, hidden after 0.2 seconds, while "b" fades in at
  /// depth 1 on top; switching to null fades "a" out and shows mainBg; switching from null hides
  /// mainBg after 0.2 seconds.
  /// </summary>
  public void DoChangeBackground(string background, Color backgroundColor) {
    if(curBackground != background) {
      if(curBackground != null) {
        // A current name that was never registered has no widget to hide.
        UIWidget bg;
        if(backgroundDict.TryGetValue(curBackground, out bg)) {
          bg.depth = 0;
          if(background == null)
            TweenAlpha.Begin(bg.gameObject, 0.2f, 0.0f);
          Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.2f)).Subscribe(_ => {
            bg.gameObject.SetActive(false);
          });
        }
      } else {
        Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.2f)).Subscribe(_ => {
          if(mainBg != null)
            mainBg.SetActive(false);
        });
      }
      // The name is stored even when unregistered, in which case no widget is shown but later
      // calls compare against it.
      curBackground = background;
      curBackgroundColor = backgroundColor;
      if(curBackground != null) {
        if(backgroundDict.ContainsKey(curBackground)) {
          UIWidget bg = backgroundDict[curBackground];
          bg.depth = 1;
          bg.gameObject.SetActive(true);
          bg.color = curBackgroundColor;
          bg.alpha = 0;
          TweenAlpha.Begin(bg.gameObject, 0.2f, 1.0f);
        }
      } else {
        if(mainBg != null)
          mainBg.SetActive(true);
      }
    } else {
      // Same name: only a color change is tweened, and only for a registered widget.
      if(curBackgroundColor != backgroundColor && curBackground != null && backgroundDict.ContainsKey(curBackground)) {
        UIWidget bg = backgroundDict[curBackground];
        curBackgroundColor = backgroundColor;
        TweenColor.Begin(bg.gameObject, 0.2f, backgroundColor);
      }
    }
  }

  /// <summary>
  /// The option is replaced even when already locked; the overlay is built once, under a depth
  /// 10000 panel with a 9999-wide collider, and its button calls OnLockScreenClick by method name.
  /// </summary>
  public void DoLockScreen(LockScreenOption opt = null) {
    if(opt == null) {
      lockScreenOption = new LockScreenOption();
    }else{
      lockScreenOption = opt;
    }
    if(screenLockCount == 0) {
      if(screenLocker == null) {
        screenLocker = new GameObject("ScreenLocker");
        screenLocker.transform.parent = transform;
        screenLocker.transform.localScale = Vector3.one;
        screenLocker.transform.localPosition = Vector3.zero;
        var panel = screenLocker.AddComponent<UIPanel>();
        panel.depth = 10000;
        var child = new GameObject();
        child.transform.parent = screenLocker.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
        child.AddComponent<UIWidget>();
        var col = child.AddComponent<BoxCollider>();
        col.size = new Vector3(9999, 9999);
        var btn = child.AddComponent<UIButton>();
        btn.onClick.Add(new EventDelegate {target = this, methodName = "OnLockScreenClick"});
      }
      screenLocker.SetActive(true);
    }
    screenLockCount++;
  }

  /// <summary>
  /// OnUnlock of the current option runs on every unlock, not just the last one, and the option is
  /// then reset so the callbacks fire once.
  /// </summary>
  public void DoUnlockScreen() {
    screenLockCount--;
    if(screenLockCount < 0) {
      Debug.LogWarning("Too many unlock screen!");
    }
    if(screenLockCount <= 0 && screenLocker != null) {
      screenLocker.SetActive(false);
    }
    if(lockScreenOption.OnUnlock != null)
      lockScreenOption.OnUnlock();
    lockScreenOption = new LockScreenOption();
  }

  /// <summary>
  /// Invoked by name from the overlay button set up in DoLockScreen, so renaming it detaches the
  /// tap handler.
  /// </summary>
  void OnLockScreenClick() {
    if(lockScreenOption.OnClick != null)
      lockScreenOption.OnClick();
    if(lockScreenOption.UnlockOnTap) {
      // The tap releases the lock that set this option; the overlay hides once no other lock is held.
      DoUnlockScreen();
    }
  }

  /// <summary>
  /// Turns a missing hook result into one immediate value, so frames without IFrameWindow continue
  /// without waiting.
  /// </summary>
  IObservable<Unit> wrap(IObservable<Unit> observable) {
    if(observable == null) return Observable.Return(Unit.Default);
    return observable;
  }

  // static method extension for slua

  public static void PushDummyFrame(string url) {
    MonoSingleton<WindowManager>.instance.DoPushDummyFrame(url);
  }

  public static void PushOldTypeFrame(GameObject panel, FrameOption opt = null) {
    MonoSingleton<WindowManager>.instance.DoPushOldTypeFrame(panel, opt);
  }

  public static void PushFrame(GameObject panel, FrameOption opt = null) {
    // The returned observable is dropped, but the push still runs because DoPushFrame connects its
    // chain itself.
    MonoSingleton<WindowManager>.instance.DoPushFrame(panel, opt);
  }

  public static void PopFrame(FrameOption opt = null) {
    // While a dialog is open, back only sets the modal flag that a waiting ShowModalFrame chain
    // reads; no frame is popped.
    if(DialogManager.S.Stack.Count() > 0) {
      CloseModalFrame();
      return;
    }
    MonoSingleton<WindowManager>.instance.DoPopFrame(opt);
  }

  public static void ClearAllFrame(FrameOption opt = null) {
    MonoSingleton<WindowManager>.instance.DoClearAllFrame(opt);
  }

  public static bool HasFrame() {
    return MonoSingleton<WindowManager>.instance.frameStack.Count() > 0;
  }

  /// <summary>
  /// The url is resolved against a fixed base URI; e.g. "ui/shop?tab=2" gives LocalPath "/ui/shop",
  /// path "ui/shop" and urlParam from "?tab=2". Web URLs instead open externally when _target is
  /// "blank", or in a web view titled by the unescaped title parameter or a localized default, and
  /// yield null.
  /// </summary>
  public static IObservable<GameObject> PushFrame(string url, FrameOption opt = null) {
    if(opt == null) opt = GetDefaultOption();
    var urlHelper = new Uri(new Uri("dragonfang:///"), url);
    if(urlHelper.Scheme == "http" || urlHelper.Scheme == "https") {
      var param = DfangUtil.ParseQueryString(urlHelper.Query);
      var target = param.Get("_target", string.Empty);
      switch(target) {
      case "blank": {
        UnityEngine.Application.OpenURL(url);
        break;
      }
      default:{
        var title = Uri.UnescapeDataString(param.Get("title", StringManager.T("System:PORTAL_INFORMATION")));
        MonoSingleton<HomeManager>.instance.OpenWebView(url, title);
        break;
      }
      }
      return Observable.Return<GameObject>(null);
    }else{
      var path = urlHelper.LocalPath.Substring(1); // removing first '/'
      opt.Name = path;
      opt.urlParam = DfangUtil.ParseQueryString(urlHelper.Query);
      var subject = new AsyncSubject<GameObject>();
      ResourceCache.Create<GameObject>(path).ScreenLock().Subscribe(panel => {
        // Inactive before the push so ActivateFrame is what shows it.
        panel.SetActive(false);
        PushFrame(panel, opt);
        // The AsyncSubject emits the panel once the push has started, not when its transition
        // ends, and replays it to late subscribers.
        subject.OnNext(panel);
        subject.OnCompleted();
      });
      return subject;
    }
  }

  public static IObservable<object> PushFrameL(string url, FrameOption opt = null) {
    // Casts to object for Lua callers; the same pattern is used by the other L-suffixed methods.
    return PushFrame(url, opt).Select(r => (object)r);
  }

  /// <summary>
  /// Opens the panel as a dialog without touching the frame stack or its lifecycle hooks.
  /// </summary>
  public static void ShowModal(UnityEngine.GameObject panel) {
    DialogManager.Open(panel.GetComponent<UIPanel>());
  }

  public static IObservable<UnityEngine.GameObject> ShowModal(string url) {
    return ResourceCache.Create<GameObject>(url).ScreenLock()
      .Do(panel => {
        DialogManager.Open(panel.GetComponent<UIPanel>());
      });
  }

  /// <summary>
  /// Clears the modal flag when called, then after loading: start, open the dialog, activate, wait
  /// until the flag is set, close the dialog, deactivate, finish, and emit the component. The panel
  /// must carry an IFrameWindow, as its hooks are called without a null check, and the frame stack
  /// is not changed.
  /// </summary>
  public static IObservable<IFrameWindow> ShowModalFrame(string url, FrameOption opt = null) {
    modalClosed = false;
    GameObject panel = null;
    IFrameWindow panelComp = null;
    if(opt == null) opt = GetDefaultOption();
    var urlHelper = new Uri(new Uri("dragonfang:///"), url);
    var path = urlHelper.LocalPath.Substring(1); // removing first '/'
    opt.Name = path;
    opt.urlParam = DfangUtil.ParseQueryString(urlHelper.Query);
    return ResourceCache.Create<GameObject>(path).ScreenLock()
      .Do(_panel => {
        panel = _panel;
        panel.SetActive(false);
        panelComp = panel.GetComponent(typeof (IFrameWindow)) as IFrameWindow;
      }).SelectMany(_ => {
        return panelComp.OnFrameStart(opt);
      }).Do(_ => {
        DialogManager.Open(panel.GetComponent<UIPanel>());
      })
      .SelectMany(_ => {
        return panelComp.OnFrameActivate();
      }).SelectMany(_ => {
        // Polled each Update until CloseModalFrame or a back press sets the flag; Take(1) ends the
        // wait.
        return Observable.EveryUpdate().Where(__ => modalClosed).Take(1);
      })
      .Do(_ => {
        DialogManager.Close();
      }).SelectMany(_ => {
        return panelComp.OnFrameDeactivate();
      })
      .SelectMany(_ => {
        return panelComp.OnFrameFinish();
      }).Select(_ => panelComp);
  }

  public static IObservable<object> ShowModalFrameL(string url, FrameOption opt = null) {
    return ShowModalFrame(url, opt).Select(x => (object)x);
  }

  public static void CloseModalFrame() {
    modalClosed = true;
  }

  public static IObservable<int> ShowModalGenericDialog(string url) {
    // Emits whatever integer the dialog's Open sequence yields.
    return ResourceCache.CreateAsComponent<GenericDialog>(url)
      .SelectMany((dialog, n) => dialog.Open());
  }

  public static void ChangeBackground(string background) {
    // Uses white, so a color already tweened on this background is tweened back.
    MonoSingleton<WindowManager>.instance.DoChangeBackground(background, Color.white);
  }

  public static void ChangeBackground(string background, Color backgroundColor) {
    MonoSingleton<WindowManager>.instance.DoChangeBackground(background, backgroundColor);
  }

  public static void LockScreen(LockScreenOption opt = null) {
    MonoSingleton<WindowManager>.instance.DoLockScreen(opt);
  }

  public static void UnlockScreen() {
    MonoSingleton<WindowManager>.instance.DoUnlockScreen();
  }

  /// <summary>
  /// Locks the screen for seconds of game time while a request starts.
  /// </summary>
  public static void ShowLoading(float seconds) {
    LockScreen();
    // The delayed unlock always removes one lock, whatever other locks or unlocks happened in
    // between.
    Observable.ReturnUnit().Delay(seconds).Subscribe(_ => UnlockScreen());
  }

  public static bool IsScreenLocked() {
    // True while at least one lock is still held.
    return MonoSingleton<WindowManager>.instance.screenLockCount > 0;
  }

  public static IObservable<int> ShowDialog(string title, string message, DialogOption opt = null) {
    if(opt == null) opt = DialogOption.Default;
    // Each subscription opens its own dialog and forwards the button index from its callback;
    // modes other than Info and Confirm open nothing and emit nothing.
    return Observable.Create<int>(observer => {
      switch (opt.Mode) {
      case DialogMode.Info:
        CommonDialog.Instance.Open(title, message, n => {
          observer.OnNext(n);
          observer.OnCompleted();
        }, opt.CloseText);
        break;
      case DialogMode.Confirm:
        CommonDialog.Instance.Open2(title, message, n => {
          observer.OnNext(n);
          observer.OnCompleted();
        }, opt.OkText, opt.CancelText);
        break;
      }
      return Disposable.Empty;
    });
  }

  public static IObservable<object> ShowDialogL(string title, string message, DialogOption opt = null) {
    return ShowDialog(title, message, opt).Select(v => (object)v);
  }
}
