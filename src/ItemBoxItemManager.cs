/*
 * One row of the item list: it shows a stack item's name, count and icon, chooses which buttons to
 * show from the item's type, and pulses a highlight sprite while selected. Assigning stackItem
 * redraws the row, and IsSelected starts or stops the pulse that Update drives each frame.
 */
using UnityEngine;

public class ItemBoxItemManager : MonoBehaviour
{

  public UILabel itemName;

  public UILabel itemNum;

  public UISprite itemImage;

  public UIButton useButton;

  public UIButton probButton;

  public UISprite lightSprite;

  /// <summary>
  /// Deselecting hides the highlight at once; selecting sets the phase to 1.5π, where sine is -1,
  /// so the pulse starts fully transparent.
  /// </summary>
  public bool IsSelected
  {
    get { return isSelected; }
    set {
      isSelected = value;

      if (!isSelected)
      {
        lightSprite.alpha = 0f;
      }
      else
      {
        alphaAmount = 1.5f * Mathf.PI;
      }
    }
  }

  /// <summary>
  /// Only read in Redraw, to decide whether "soloduel" items get a use button.
  /// </summary>
  public bool inTower = false;

  private UserData.StackItem _stackItem;

  public UserData.StackItem  stackItem {
    get {
      return _stackItem;
    }

    set {
      _stackItem = value;
      Redraw();
    }
  }

  bool isSelected = false;
  float alphaAmount = 0f;

  void Awake()
  {
    IsSelected = false;
  }

  void Update()
  {
    if (!isSelected) return;

    // Maps sine from -1..1 to alpha 0..1; the phase grows by 2 radians per second, so one full
    // pulse takes about 3.14 seconds.
    lightSprite.alpha = (1 + Mathf.Sin(alphaAmount)) * 0.5f;

    alphaAmount += (Time.deltaTime * 2f);
  }

  void Redraw()
  {
    // A null item leaves the row's earlier labels, icon, buttons and name as they were.
    if (stackItem != null) {
      itemName.text = stackItem.Name;
      itemNum.text = "×" + stackItem.Num;

      // The icon's atlas and sprite are both looked up under a name built from the template id,
      // not the instance id.
      var mapchipsFavName = "mc_stack_item" + stackItem.StackItemId;
      itemImage.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(mapchipsFavName);
      itemImage.spriteName = mapchipsFavName;

      // The probability button is hidden first and only turned back on for "gacha" items.
      probButton.gameObject.SetActive(false);
      switch (stackItem.Type)
      {
        case "gacha":
          probButton.gameObject.SetActive(true);
          useButton.gameObject.SetActive(true);
          break;
        case "consume":
        case "event":
          useButton.gameObject.SetActive(true);
          break;
        case "soloduel":
          useButton.gameObject.SetActive(inTower);
          break;
        default:
          useButton.gameObject.SetActive(false);
          break;
      }

      // Button and row names carry the instance id after a colon; ItemBoxManager's click handlers
      // parse it back out of the clicked button's name.
      useButton.name = "UseButton:" + stackItem.Id;
      probButton.name = "ProbButton:" + stackItem.Id;
      name = "Item:" + stackItem.Id;
    }
  }
}
