/*
 * A key-binding row that shows a title and up to two bound inputs, as a key name on the left and a
 * gamepad icon on the right. SetUp stores the key type, bound codes and index, and UpdateLabel
 * picks what to display; UpdateKeys replaces the codes later. ClickButton records which side was
 * clicked and forwards the binding to OnClick, and ActivateSelectedUI then makes Update pulse that
 * side's sprite until DisActivateSelectedUI clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KeyBindingButtonComponent : MonoBehaviour
{
  /// <summary>
  /// Unity's KeyCode.JoystickButton0 is 330, so codes from here up are treated as gamepad buttons
  /// and lower codes are shown by name.
  /// </summary>
  private const int joyStickButtonStartIndex = 330;

  public UILabel TitleLabel;

  public UILabel LeftLabel;

  public UILabel RightLabel;

  public Action<InputManager.KEYTYPE, List<KeyCode>, int, bool> OnClick;

  public UISprite selectedRightSprite;
  public UISprite selectedLeftSprite;

  public UISprite rightIcon;

  private List<KeyCode> keyCodes;
  private int index;

  private float alphaAmount;

  public InputManager.KEYTYPE KeyType {
    get;
    private set;
  }

  private bool showSelectedUI = false;

  private bool isLeft;


  void Start()
  {
    selectedRightSprite.alpha = 0f;
    selectedLeftSprite.alpha = 0f;
  }

  public void SetUp(InputManager.KEYTYPE keyType, List<KeyCode> keyCodes, int index, string titleName)
  {
    KeyType = keyType;
    this.keyCodes = keyCodes;
    this.index = index;
    TitleLabel.text = titleName;
    UpdateLabel();
  }

  public void UpdateLabel(string titleName)
  {
    TitleLabel.text = titleName;
  }

  public void UpdateLabel()
  {
    LeftLabel.text = string.Empty;
    rightIcon.gameObject.SetActive(false);
    // Label and icon are cleared first, so an empty binding shows nothing.
    if (keyCodes.Count == 0) return;

    if (keyCodes.Count == 1)  {
      // With one code, a keyboard code shows its name and a gamepad code shows its icon; a gamepad
      // code missing from the table shows nothing.
      if ((int)keyCodes[0] < joyStickButtonStartIndex) {
        LeftLabel.text = keyCodes[0].ToString();
      }
      else {
        LeftLabel.text = string.Empty;
        string buttonAssetName;
        if (joypatAssetDict.TryGetValue(keyCodes[0], out buttonAssetName)) {
          rightIcon.spriteName = buttonAssetName;
          rightIcon.gameObject.SetActive(true);
        }
      }
    }
    else {
      string assetName = string.Empty;
      // With two or more codes only the first two count: keyboard-then-gamepad shows as is; any
      // other order treats the first as the icon and the second as the label. E.g. [A,
      // JoystickButton1] shows "A" with "button_b", and [JoystickButton0, Space] shows "Space"
      // with "button_a"; a failed lookup shows nothing.
      if ((int)keyCodes[0] < joyStickButtonStartIndex && (int)keyCodes[1] >= joyStickButtonStartIndex) {
        if (joypatAssetDict.TryGetValue(keyCodes[1], out assetName)) {
          LeftLabel.text = keyCodes[0].ToString();
          rightIcon.spriteName = joypatAssetDict[keyCodes[1]];
          rightIcon.gameObject.SetActive(true);
        }
      }
      else {
        if (joypatAssetDict.TryGetValue(keyCodes[0], out assetName)) {
          rightIcon.spriteName = joypatAssetDict[keyCodes[0]];
          rightIcon.gameObject.SetActive(true);
          LeftLabel.text = keyCodes[1].ToString();
        }
      }
    }
  }

  /// <summary>
  /// Icon sprite names for gamepad codes 330 to 345; any code outside this table gets no icon.
  /// </summary>
  public Dictionary<KeyCode, string> joypatAssetDict = new Dictionary<KeyCode, string>()
  {
    {(KeyCode)joyStickButtonStartIndex, "button_a" },
    {(KeyCode)331, "button_b" },
    {(KeyCode)332, "button_x" },
    {(KeyCode)333, "button_y" },
    {(KeyCode)334, "lb" },
    {(KeyCode)335, "rb" },
    {(KeyCode)336, "button_empty" },
    {(KeyCode)337, "button_menu" },
    {(KeyCode)338, "joystick1_left_press" },
    {(KeyCode)339, "joystick1_right_press" },
    {(KeyCode)340, "lt" },
    {(KeyCode)341, "rt" },
    {(KeyCode)342, "dpad1_up" },
    {(KeyCode)343, "dpad1_down" },
    {(KeyCode)344, "dpad1_right" },
    {(KeyCode)345, "dpad1_left" },
  };

  public void UpdateKeys(List<KeyCode> keyCodes)
  {
    this.keyCodes = keyCodes;
    UpdateLabel();
  }

  public void ClickButton(bool isLeft)
  {
    // The clicked side is stored before the callback so ActivateSelectedUI and Update highlight
    // that side.
    this.isLeft = isLeft;
    if (OnClick != null)
    {
      OnClick(KeyType, keyCodes, index, isLeft);
    }
  }

  public void ActivateSelectedUI()
  {
    if (isLeft)
    {
      selectedLeftSprite.alpha = 0f;
      // Starting the phase at 1.5π gives sine -1, so the highlight fades in from alpha 0.
      alphaAmount = 1.5f * Mathf.PI;
    }
    else
    {
      selectedRightSprite.alpha = 0f;
      alphaAmount = 1.5f * Mathf.PI;
    }
    showSelectedUI = true;
  }

  public void DisActivateSelectedUI()
  {
    selectedLeftSprite.alpha = 0f;
    selectedRightSprite.alpha = 0f;
    alphaAmount = 0f;
    showSelectedUI = false;
  }

  void Update()
  {
    if (!showSelectedUI) return;

    if (isLeft)
    {
      // Only the stored side pulses, with the same sine mapping as the item rows: 2 radians per
      // second, alpha 0..1.
      selectedLeftSprite.alpha = (1 + Mathf.Sin(alphaAmount)) * 0.5f;
    }
    else {
      selectedRightSprite.alpha = (1 + Mathf.Sin(alphaAmount)) * 0.5f;
    }
    alphaAmount += (Time.deltaTime * 2f);
  }
}
