/*
 * Builds and drives a key-binding screen. SetUp clones a template row for each action in
 * keyTypeList, fills it from a KeyCodeManager, and must run before Reset, Save or any key capture.
 * Clicking a row's left or right slot stores that row's action, codes and slot, and clears isBusy
 * so Update polls input each frame. A captured code goes through CheckKeyCode, which filters it by
 * slot and asks before taking a code another action holds. It then reaches UpdateKeyCode, which
 * writes the manager's in-memory copy, and Save persists that copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KeyBindingManager : MonoBehaviour {
    /// <summary>
    /// Template row, cloned once per action and hidden afterwards.
    /// </summary>
    public KeyBindingButtonComponent baseKeyBindingComponent;

    public GameObject buttonContainer;

    public UIGrid grid;

    /// <summary>
    /// Rows kept in keyTypeList order; Reset and UpdateAllKeyCode rely on index i matching
    /// keyTypeList[i].
    /// </summary>
    private List<KeyBindingButtonComponent> KeyBindingButtonComponents = new List<KeyBindingButtonComponent>();

    private InputManager.KEYTYPE currentKeyType;
    /// <summary>
    /// Codes of the selected action: at most one keyboard code and one gamepad code, in whichever
    /// order they were added.
    /// </summary>
    private List<KeyCode> currentKeyCodes = new List<KeyCode>();
    /// <summary>
    /// Raised with each newly bound code, before it is saved to the manager.
    /// </summary>
    public event Action<KeyCode> OnKeyChange;

    /// <summary>
    /// CheckKeyCode drops these codes even when they pass the slot filter, so a mouse click or one
    /// of these buttons never becomes a binding.
    /// </summary>
    private HashSet<KeyCode> ignoreKeyCodes = new HashSet<KeyCode>{
        KeyCode.Mouse0,
        KeyCode.Mouse1,
        KeyCode.Joystick1Button0,
        KeyCode.Joystick1Button1,
        KeyCode.Joystick1Button2,
        KeyCode.Joystick1Button3,
        KeyCode.Joystick1Button4,
        KeyCode.Joystick1Button5,
    };

    /// <summary>
    /// UpdateKeyCode treats codes at or above the start as gamepad buttons and everything below as
    /// keyboard.
    /// </summary>
    private const int joyStickButtonStartIndex = 330;
    private const int joyStickButtonEndIndex = 350;

    /// <summary>
    /// Which slot of the row is being edited; the left slot rejects every code at or above
    /// joyStickButtonStartIndex.
    /// </summary>
    private bool isLeft = false;
    private int buttonIndex = 0;
    private KeyCodeManager keyCodeManager;

    /// <summary>
    /// Display names for gamepad buttons, used in the duplicate warning; codes not listed fall back
    /// to their enum name.
    /// </summary>
    public static Dictionary<KeyCode, string> joypadTextDict = new Dictionary<KeyCode, string>{
        { KeyCode.JoystickButton0, "A" },
        { KeyCode.JoystickButton1, "B" },
        { KeyCode.JoystickButton2, "X" },
        { KeyCode.JoystickButton3, "Y" },
        { KeyCode.JoystickButton4, "LB" },
        { KeyCode.JoystickButton5, "RB" },
        { KeyCode.JoystickButton6, "back" },
        { KeyCode.JoystickButton7, "menu" },
        { KeyCode.JoystickButton8, "L Stick" },
        { KeyCode.JoystickButton9, "R Stick" },
        { KeyCode.JoystickButton10, "LT" },
        { KeyCode.JoystickButton11, "RT" },
        { KeyCode.JoystickButton12, "up" },
        { KeyCode.JoystickButton13, "down" },
        { KeyCode.JoystickButton14, "right" },
        { KeyCode.JoystickButton15, "left" }
    };

    /// <summary>
    /// When true, Update ignores all input; SetUp sets it and a slot click clears it.
    /// </summary>
    private bool isBusy = false;

    /// <summary>
    /// Actions shown on screen, one row each, in this order.
    /// </summary>
    private List<InputManager.KEYTYPE> keyTypeList = new List<InputManager.KEYTYPE>{
        InputManager.KEYTYPE.action_attack,
        InputManager.KEYTYPE.action_use,
        InputManager.KEYTYPE.action_shot,
        InputManager.KEYTYPE.select_inventory_up,
        InputManager.KEYTYPE.select_inventory_down,
        InputManager.KEYTYPE.select_inventory_right,
        InputManager.KEYTYPE.select_inventory_left,
        InputManager.KEYTYPE.select_fang_right,
        InputManager.KEYTYPE.select_fang_left,
        InputManager.KEYTYPE.push_logs,
        InputManager.KEYTYPE.push_map,
        InputManager.KEYTYPE.fairy_auto,
        InputManager.KEYTYPE.restrict_diagonal,
    };

    public void SetUp(){
        keyCodeManager = new KeyCodeManager();

        // The template is made active so its clones start active, then hidden again after the loop
        // so only the clones show.
        baseKeyBindingComponent.gameObject.SetActive(true);
        KeyBindingButtonComponents.Clear();
        for(int i=0;i<keyTypeList.Count;i++){
            var currentKeyType = keyTypeList[i];
            var codes = keyCodeManager.GetKeyCodes(currentKeyType);
            var keyBindingButton = (KeyBindingButtonComponent)Instantiate(baseKeyBindingComponent, buttonContainer.transform, false);
            keyBindingButton.SetUp(currentKeyType, codes, i, GetTitleNameType(currentKeyType));
            keyBindingButton.OnClick += OnButtonClicked;
            KeyBindingButtonComponents.Add(keyBindingButton);
        }
        baseKeyBindingComponent.gameObject.SetActive(false);
        // Lays out the newly added rows.
        grid.Reposition();
        // No slot is selected yet, so capture stays off until a row is clicked.
        isBusy = true;
    }

    /// <summary>
    /// Reapplies each row's localized title without changing its key codes.
    /// </summary>
    public void Refresh(){
        foreach(var button in KeyBindingButtonComponents){
            button.UpdateLabel(GetTitleNameType(button.KeyType));
        }
    }

    /// <summary>
    /// Moves the selection to the clicked slot; UnSelect runs first so the previously selected row
    /// loses its highlight while buttonIndex still points at it.
    /// </summary>
    void OnButtonClicked(InputManager.KEYTYPE keyType, List<KeyCode> keyCodes, int index, bool isLeft){
        UnSelect();
        currentKeyType = keyType;
        currentKeyCodes = keyCodes;
        this.isLeft = isLeft;
        buttonIndex = index;
        KeyBindingButtonComponents[buttonIndex].ActivateSelectedUI();
        isBusy = false;
    }

    void UnSelect(){
        isBusy = true;
        KeyBindingButtonComponents[buttonIndex].DisActivateSelectedUI();
    }

    /// <summary>
    /// Restores the manager's in-memory bindings and refills the existing rows in place, so SetUp
    /// must have created them.
    /// </summary>
    public void Reset(){
        keyCodeManager.InMemoryReset();
        for(int i=0;i<keyTypeList.Count;i++){
            InputManager.KEYTYPE currentKeyType = keyTypeList[i];
            var codes = keyCodeManager.GetKeyCodes(currentKeyType);
            KeyBindingButtonComponent button = KeyBindingButtonComponents[i];
            button.SetUp(currentKeyType, codes, i, GetTitleNameType(currentKeyType));
        }
    }

    /// <summary>
    /// Persists the in-memory bindings; UpdateKeyCode alone only changes memory.
    /// </summary>
    public void Save(){
        keyCodeManager.Save();
    }

    public void Update(){
        if(isBusy){
            return;
        }
        // Slot 0 is the left slot and slot 1 the right; the same number goes to the manager's
        // lookups.
        var index = isLeft ? 0 : 1;
        // gamePad hack..
        if(Input.GetAxisRaw("RHorizontal") > 0.1f){
            // Axis input becomes the codes that joypadTextDict names LT, RT, up, down, right and
            // left; a tilt past 0.1 either way counts, and the return skips the key scan for this
            // frame.
            CheckKeyCode(KeyCode.JoystickButton10, index);
            return;
        }else if(Input.GetAxisRaw("RHorizontal") < -0.1f){
            CheckKeyCode(KeyCode.JoystickButton11, index);
            return;
        }else if(Input.GetAxisRaw("DPadVertical") > 0.1f){
            CheckKeyCode(KeyCode.JoystickButton12, index);
            return;
        }else if(Input.GetAxisRaw("DPadVertical") < -0.1f){
            CheckKeyCode(KeyCode.JoystickButton13, index);
            return;
        }else if(Input.GetAxisRaw("DPadHorizontal") > 0.1f){
            CheckKeyCode(KeyCode.JoystickButton14, index);
            return;
        }else if(Input.GetAxisRaw("DPadHorizontal") < -0.1f){
            CheckKeyCode(KeyCode.JoystickButton15, index);
            return;
        }

        // Scans every KeyCode and takes only the first one pressed this frame, in enum order.
        foreach(KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode))){
            if(Input.GetKeyDown(keyCode)){
                CheckKeyCode(keyCode, index);
                break;
            }
        }
    }

    /// <summary>
    /// Filters a captured code for the current slot, then binds it, asks about a clash, or ends the
    /// selection on Escape.
    /// </summary>
    void CheckKeyCode(KeyCode keyCode, int index){
        // Codes from 330 through 350 count as gamepad; all others count as keyboard.
        var isKeyBoardKeyCode = (int)keyCode < joyStickButtonStartIndex || (int)keyCode > joyStickButtonEndIndex;

        // hack. キーコンフィグではゲームパット以外の操作が両方にセットされちゃうので弾く
        if(isLeft && (int)keyCode >= joyStickButtonStartIndex){
            return;
        }else if(!isLeft && isKeyBoardKeyCode){
            return;
        }

        var isOK = true;
        // With two codes bound, the right slot rejects the code already at index 1, so pressing
        // the current binding again does nothing.
        if(currentKeyCodes.Count > 0 && currentKeyCodes.Count != 1 && !isLeft){
            var existKeyCode = currentKeyCodes[index];
            isOK = keyCode != existKeyCode;
        }

        if(isOK && !ignoreKeyCodes.Contains(keyCode)){
            // Capture stops here; each branch below decides when it resumes.
            isBusy = true;
            if(keyCode == KeyCode.Escape){
                UnSelect();
                return;
            }

            // If HasKey is true, the action GetKeyType returns decides between a warning and no
            // change; otherwise the code is bound directly.
            if(keyCodeManager.HasKey(keyCode, currentKeyType, index)){
                var selectedKey = keyCode;
                var settedKeyType = keyCodeManager.GetKeyType(selectedKey, currentKeyType, index);
                // Another action holds the code, so the dialog keeps isBusy true until it is
                // answered. Choice 0 moves the code here and refreshes every row, because the
                // other row has lost it; either choice resumes capture.
                if(settedKeyType != currentKeyType){
                    var keyName = joypadTextDict.ContainsKey(keyCode) ? joypadTextDict[keyCode] : keyCode.ToString();
                    CommonDialog.Instance.Open2(StringManager.T("System:OPTION_KEY_WARNING"),
                                                string.Format("{0}: {1} \n{2}: {3}", StringManager.T("System:OPTION_KEY_DUPLICATED"), keyName, StringManager.T("System:OPTION_KEY_TYPE"), GetTitleNameType(settedKeyType)),
                                                (int n)=>{
                        if(n == 0){
                            keyCodeManager.Remove(settedKeyType, selectedKey);
                            UpdateKeyCode(selectedKey);
                            UpdateAllKeyCode();
                        }
                        isBusy = false;
                    },
                                                "DEFAULT_YES",
                                                "DEFAULT_NO");
                }else{
                    // The code already belongs to this action, so nothing changes and capture
                    // resumes.
                    isBusy = false;
                }
            }else{
                UpdateKeyCode(keyCode);
                isBusy = false;
            }
        }
    }

    /// <summary>
    /// Puts the code in the keyboard or gamepad place of currentKeyCodes, then saves the list in
    /// memory and refreshes the row. Example: [W] plus JoystickButton0 gives [W, JoystickButton0];
    /// pressing S then replaces index 0, which holds the keyboard code, giving [S,
    /// JoystickButton0]; [JoystickButton0] plus W gives [JoystickButton0, W].
    /// </summary>
    void UpdateKeyCode(KeyCode keyCode){
        // インメモリに登録する処理
        if(currentKeyCodes.Count == 0){
            currentKeyCodes.Add(keyCode);
        }else if(currentKeyCodes.Count == 1){
            if((int)keyCode < joyStickButtonStartIndex){
                if((int)currentKeyCodes[0] < joyStickButtonStartIndex){
                    currentKeyCodes[0] = keyCode;
                }else{
                    currentKeyCodes.Add(keyCode);
                }
            }else{
                if((int)currentKeyCodes[0] >= joyStickButtonStartIndex){
                    currentKeyCodes[0] = keyCode;
                }else{
                    currentKeyCodes.Add(keyCode);
                }
            }
        }else{
            // With two codes, index 0 is overwritten when it is the same kind as the new code,
            // otherwise index 1.
            if((int)keyCode < joyStickButtonStartIndex){
                if((int)currentKeyCodes[0] < joyStickButtonStartIndex){
                    currentKeyCodes[0] = keyCode;
                }else{
                    currentKeyCodes[1] = keyCode;
                }
            }else{
                if((int)currentKeyCodes[0] >= joyStickButtonStartIndex){
                    currentKeyCodes[0] = keyCode;
                }else{
                    currentKeyCodes[1] = keyCode;
                }
            }
        }
        if(OnKeyChange != null){
            OnKeyChange(keyCode);
        }

        keyCodeManager.InMemroySave(currentKeyCodes, currentKeyType);
        // The row is refreshed from the manager rather than from currentKeyCodes, so it shows what
        // was stored.
        KeyBindingButtonComponents[buttonIndex].UpdateKeys(keyCodeManager.GetKeyCodes(currentKeyType));
    }

    /// <summary>
    /// Refreshes every row from the manager after a code has moved between actions.
    /// </summary>
    void UpdateAllKeyCode(){
        for(int i=0;i<KeyBindingButtonComponents.Count;i++){
            var keyCodes = keyCodeManager.GetKeyCodes(KeyBindingButtonComponents[i].KeyType);
            KeyBindingButtonComponents[i].UpdateKeys(keyCodes);
        }
    }

    /// <summary>
    /// Maps an action to its localized row title; an action without a case shows its enum name.
    /// </summary>
    string GetTitleNameType(InputManager.KEYTYPE keyType){
        switch((InputManager.KEYTYPE)keyType){
            case InputManager.KEYTYPE.action_attack:
                return StringManager.T("System:OPTION_ATTACK");
            case InputManager.KEYTYPE.action_use:
                return StringManager.T("System:OPTION_USE");
            case InputManager.KEYTYPE.action_shot:
                return StringManager.T("System:OPTION_SHOT");
            case InputManager.KEYTYPE.select_inventory_up:
                return StringManager.T("System:OPTION_INVENTORY_UP");
            case InputManager.KEYTYPE.select_inventory_down:
                return StringManager.T("System:OPTION_INVENTORY_DOWN");
            case InputManager.KEYTYPE.select_inventory_left:
                return StringManager.T("System:OPTION_INVENTORY_LEFT");
            case InputManager.KEYTYPE.select_inventory_right:
                return StringManager.T("System:OPTION_INVENTORY_RIGHT");
            case InputManager.KEYTYPE.select_fang_right:
                return StringManager.T("System:OPTION_FANG_RIGHT");
            case InputManager.KEYTYPE.select_fang_left:
                return StringManager.T("System:OPTION_FANG_LEFT");
            case InputManager.KEYTYPE.push_map:
                return StringManager.T("System:OPTION_PUSH_MAP");
            case InputManager.KEYTYPE.restrict_diagonal:
                return StringManager.T("System:OPTION_RESTRICT_DIAGONAL");
            case InputManager.KEYTYPE.push_logs:
                return StringManager.T("System:OPTION_PUSH_LOGS");
            case InputManager.KEYTYPE.fairy_auto:
                return StringManager.T("System:OPTION_FAIRY_AUTO");
            default:
                return keyType.ToString();
        }
    }
}
