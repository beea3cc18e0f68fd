/*
 * Turns NGUI button states and touch or mouse input into player commands, which the game polls
 * through the Is...Press methods. Each frame, Update drives the minimap view and its saved lock,
 * counts down the disable timers, and tracks how long the current touch has lasted in tap_timer.
 * TapAndMoveCommand maps a tap to a chip offset from the screen centre. A long press becomes a
 * direction for IsDirectionButtonPress, while a short tap attacks, moves, turns or toggles the
 * action mode. Directions run 0 to 7 clockwise from up.
 */
using UnityEngine;
using UnityEngine.UI;

using RenriRia.CS;

using Newtonsoft.Json.Linq;
using Newtonsoft;

using RogueLib;
using SLua;

[SLua.CustomLuaClassAttribute]
public class UIController : MonoBehaviour {
    private const float threshold_move = 0.18f;
    //タップできる領域の大きさ
    private const float tapAreaWidth = 960f;
    private const float tapAreaHeight = 960f;
    /// <summary>
    /// Chips are 100 units in panel space. Adding or subtracting half a chip before integer
    /// truncation rounds an offset to the nearest chip: 130 becomes 180/100 = 1, and -130 becomes
    /// -180/100 = -1.
    /// </summary>
    private const float chip_size = 100f;
    private const float chip_size_half = 50f;

    public GameObject footerButton;

    public ItemMenuManager _itemManager;
    public GameManager _gameManager;
    public PlayerDispManager _playerDispManager;
    public GameObject fairyObject;
    public GameObject tipsObject;
    public FilterTutorial _filterTutorial;

    /// <summary>
    /// Direction from a long press, 0 to 7, or -1 for none. IsDirectionButtonPress clears it when
    /// it reads it, and each TapAndMoveCommand call that gets past its guards resets it.
    /// </summary>
    private int now_joystick_no = -1;

    public bool pushSkip = false;
    public bool pushAttack = false;
    public bool pushBow = false;
    public bool isTapMoveMode = true;

    float arrowButtonDisableTime = 0f;
    float attackButtonDisableTime = 0f;

    /// <summary>
    /// Seconds the current touch or mouse button has been held, with zero meaning nothing is down.
    /// A value under 0.5 marks a short tap.
    /// </summary>
    private float tap_timer = 0;

    /// <summary>
    /// Last action picked through SetDranButton: 0 attack, 1 bow, 2 skip, -1 none. A second tap on
    /// the player's own cell fires it.
    /// </summary>
    private int isDranAction = -1;
    private bool isChangeDirectionMode = false;

    /// <summary>
    /// Direction stored by setDirection. It goes back to -1 once IsChangeDirectionButtonPress has
    /// consumed it.
    /// </summary>
    private int changeDirNo = -1;

    public UIButton buttonNGUI_Map;

    public UIButton buttonNGUI_Arrow;
    public UIButton buttonNGUI_Item;
    public UIButton buttonNGUI_AutoMove;
    public UIButton buttonNGUI_Skip;
    public UIButton buttonNGUI_Attack;
    public UIButton buttonNGUI_MapLock;

    public UIButton buttonNGUI_DoranSkip;
    public UIButton buttonNGUI_DoranAttack;
    public UIButton buttonNGUI_DoranArrow;

    public UIButton buttonTapMoveArea;

    private bool lockMinimapPressFlag = false;
    public GameObject minimapLockObject;

    /// <summary>
    /// change_lock and is_disp are re-armed on every frame both map buttons are released. This lets
    /// each press toggle the lock and relabel the button only once.
    /// </summary>
    private bool change_lock = false;
    private bool is_disp = false;

    private bool joystickOnDran = false;

    private int attack_count = 0;
    private int skip_count = 0;

    public GameObject gamePanel;

    public GameObject buttonsLandscape;
    public GameObject buttonsPortrait;

    public void ResetLockMiniMap() {
    }

    // Use this for initialization
    void Start() {
        // Restores the saved lock, where any positive stored value counts as locked.
        lockMinimapPressFlag = RenriRia.CS.PlayerPrefs.GetInt("minimap_stat", 0) > 0;
        minimapLockObject.SetActive(lockMinimapPressFlag);
    }

    // Update is called once per frame
    void Update() {

        bool flg = true;

        if (_gameManager != null) {
            // While either map button is held, the full map is shown.
            if (buttonNGUI_Map.state == UIButtonColor.State.Pressed || (buttonNGUI_MapLock.state == UIButtonColor.State.Pressed)) {
                _gameManager.SetMapMode(true);
                if (is_disp) {
                    if (lockMinimapPressFlag) {
                        buttonNGUI_MapLock.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "MAP OFF";
                    } else {
                        buttonNGUI_MapLock.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "MAP ON";
                    }
                    is_disp = false;
                }
                if (change_lock) {
                    if(buttonNGUI_Map.state != UIButtonColor.State.Pressed){
                        SoundManager.PlaySE("button_on");
                        // XOR with true flips the lock. It fires only while the plain map button
                        // is not pressed, and clearing change_lock stops it repeating on later
                        // frames of the same press.
                        lockMinimapPressFlag = lockMinimapPressFlag ^ flg;
                        RenriRia.CS.PlayerPrefs.SetInt("minimap_stat", lockMinimapPressFlag ? 1 : 0);
                        RenriRia.CS.PlayerPrefs.Flush();
                        change_lock = false;
                        minimapLockObject.SetActive(lockMinimapPressFlag);
                    }
                }
            } else {
                if (!lockMinimapPressFlag) {
                    _gameManager.SetMapMode(false);
                } else {
                    // When locked, the release passes a second argument of true.
                    _gameManager.SetMapMode(false,true);
                }
                change_lock = true;
                is_disp = true;
            }
            if (!lockMinimapPressFlag && minimapLockObject.activeSelf) {
                minimapLockObject.SetActive(false);
            }
        }

        if (arrowButtonDisableTime > 0f) {
            arrowButtonDisableTime -= Time.deltaTime;
            // When the countdown crosses zero, it also clears any pending pushSkip.
            if (arrowButtonDisableTime < 0f) {
                pushSkip = false;
                arrowButtonDisableTime = 0f;

            }
        }

        if (attackButtonDisableTime > 0f) {
            attackButtonDisableTime -= Time.deltaTime;
            if (attackButtonDisableTime < 0f) {
                attackButtonDisableTime = 0f;
            }
        }

        if (buttonTapMoveArea.state == UIButtonColor.State.Pressed) {
            TapAndMoveCommand();
        }
        // Any touch or either mouse button extends tap_timer. Releasing everything resets it, so
        // the next press starts again as a short tap.
        if (Input.touchCount > 0 || Input.GetMouseButton(0) || Input.GetMouseButton(1)) {
            tap_timer += Time.deltaTime;
        } else {
            tap_timer = 0;
        }

    }

    public bool IsAttackButtonPress() {
        bool pressFlag = false;
        if (attackButtonDisableTime > 0f) {
            return false;
        }
        if (pushAttack) {
            // A queued attack is reported on two calls in a row. The first call moves attack_count
            // from 0 to 1, the second clears pushAttack and resets the count, and a third call
            // falls through to the button states.
            if (attack_count < 1) {
                attack_count++;
            } else {
                pushAttack = false;
                attack_count = 0;
            }
            pressFlag = true;
        }
        if (!pressFlag) {
            pressFlag = (buttonNGUI_Attack.state == UIButtonColor.State.Pressed || buttonNGUI_DoranAttack.state == UIButtonColor.State.Pressed);
        }
        if (pressFlag) {
            SetDranButtonAttack();
        }

        return pressFlag;
    }

    public bool IsItemButtonPress() {
        return (buttonNGUI_Item.state == UIButtonColor.State.Pressed);
    }

    public bool IsArrowButtonPress() {
        bool pressFlag = false;
        if (arrowButtonDisableTime > 0f) {
            return false;
        }
        // Unlike attack and skip, a queued bow shot is reported only once.
        if (pushBow) {
            pushBow = false;
            pressFlag = true;
        }

        if (!pressFlag) {
            pressFlag = (buttonNGUI_Arrow.state == UIButtonColor.State.Pressed || buttonNGUI_DoranArrow.state == UIButtonColor.State.Pressed);
        }
        if (pressFlag) {
            SetDranButtonBow();
        }
        return pressFlag;
    }

    public bool IsSkipButtonPress() {
        bool pressFlag = false;

        if (pushSkip) {
            if (skip_count < 1) {
                skip_count++;
            } else {
                pushSkip = false;
                skip_count = 0;
            }
            pressFlag = true;
        }
        if (!pressFlag) {
            pressFlag = (buttonNGUI_Skip.state == UIButtonColor.State.Pressed || buttonNGUI_DoranSkip.state == UIButtonColor.State.Pressed);
        }
        if (pressFlag) { 
            SetDranButtonSkip();
        }

        // A pending tutorial skip counts as a press even with no input. It is checked after the
        // button logic, so a real press still updates the action button.
        if (PlayerManager.Instance.isSkipTutorial) {
            PlayerManager.Instance.isSkipTutorial = false;
            return true;
        }

        return pressFlag;
    }

    public bool IsDirectionButtonPress(int no) {
        if (no == now_joystick_no) {
            now_joystick_no = -1;
            return true;

        }
        return false;
    }

    public bool IsUpSlidePad() {
        return false;
    }

    public bool IsDownSlidePad() {

        return false;
    }

    public bool IsLeftSlidePad() {

        return false;
    }

    public bool IsRightSlidePad() {

        return false;
    }

    public void SetPickUpButton() {
    }

    public bool IsChangeDirectionButtonPress(int no) {
        //押し中です
        if (no == changeDirNo) {
            changeDirNo = -1;
            return true;
        }

        return false;
    }
    

    //強制的に方向をセット
    private void setDirection(int target_no) {
        // The arrow number is (4 - target_no) mod 8. For example, 1 gives 3 and 6 gives 6. A value
        // outside 0 to 7 sends -1 to the arrow while changeDirNo still takes the raw value.
        int no = -1;
        switch (target_no) {
            case 0:
                no = 4;
                break;
            case 1:
                no = 3;
                break;
            case 2:
                no = 2;
                break;
            case 3:
                no = 1;
                break;
            case 4:
                no = 0;
                break;
            case 5:
                no = 7;
                break;
            case 6:
                no = 6;
                break;
            case 7:
                no = 5;
                break;
        }
        if (_playerDispManager != null) {
            _playerDispManager.SetArrowDirection(no);
        }
        changeDirNo = target_no;
    }

    public void SetDirectDirection(int target_no) {
        // Remaps through a fixed table before setDirection. For example, 2 maps to direction 0, so
        // the arrow gets 4 and changeDirNo becomes 0.
        int no = -1;
        switch (target_no) {
            case 0:
                no = 6;
                break;
            case 1:
                no = 2;
                break;
            case 2:
                no = 0;
                break;
            case 3:
                no = 4;
                break;
            case 4:
                no = 7;
                break;
            case 5:
                no = 1;
                break;
            case 6:
                no = 5;
                break;
            case 7:
                no = 3;
                break;
        }
        setDirection(no);
    }

    public void SetEnable() {
        this.gameObject.SetActive(true);
    }

    // シングルタップテスト
    public bool IsDirectionButtonPressTapTest(int no) {
        //既におしてる
        if (no == changeDirNo) {
            // A direction already set and not yet consumed is reported again without checking the
            // touch.
            return true;
        }
        if (!this.gameObject.activeSelf) {
            return false;
        }
        //Tapを検知してからまだ一定時間がたっていない
        if (tap_timer == 0) {
            return false;
        }
        if (fairyObject.activeSelf) {
            return false;
        }
        if (tipsObject.activeSelf) {
            return false;
        }
        if (Input.touchCount > 0) {
            Vector2 position = Input.GetTouch(0).position;
            float judgeX = position.x - Screen.width/2;
            float judgeY = position.y - Screen.height/2;
            // Only touches inside a square centred on the screen count. Its half-side is 30% of
            // the screen width, so on a 1080-wide screen it extends 324 pixels each way.
            float judgeRange = (Screen.width/2) * 0.6f;
            if (Mathf.Abs(judgeX) > judgeRange || Mathf.Abs(judgeY) > judgeRange) {
                return false;
            }
            // y左マイナスで計算する
            float angle = Mathf.Rad2Deg * Mathf.Atan2(judgeY, judgeX);
            switch (no) {
                case 0:
                    if (angle >= 67.5 && angle < 112.5) {
                        setDirection(0);
                        return true;
                    }
                    break;
                case 1:
                    if (angle >= 22.5 && angle < 67.5) {
                        setDirection(1);
                        return true;
                    }
                    break;
                case 2:
                    if (angle >= -22.5 && angle < 22.5) {
                        setDirection(2);
                        return true;
                    }
                    break;
                case 3:
                    if (angle >= -67.5 && angle < -22.5) {
                        setDirection(3);
                        return true;
                    }
                    break;
                case 4:
                    if (angle >= -112.5 && angle < -67.5) {
                        setDirection(4);
                        return true;
                    }
                    break;
                case 5:
                    if (angle >= -157.5 && angle < -112.5) {
                        setDirection(5);
                        return true;
                    }
                    break;
                case 6:
                    // The left sector spans the ±180 wrap, so it is an OR of both ends.
                    if (angle >= 157.5 || angle < -157.5) {
                        setDirection(6);
                        return true;
                    }
                    break;
                case 7:
                    if (angle >= 112.5 && angle < 157.5) {
                        setDirection(7);
                        return true;
                    }
                    break;
            }
        }
        return false;
    }
    //タップ移動
    public bool TapAndMoveCommand() {
        if (!_gameManager.IsRunMainLoopFlag) {
            return false;
        }

        if (Input.GetMouseButtonUp(0) && _gameManager.isDemo) {//デモモードならタップで消
            // In demo mode, releasing the mouse during emulated input cancels the automatic
            // movement.
            if (InputManager.Instance.IsEmurateing()) {
                RogueEngine.Instance.PlayerAutoMoveCancel();
                return false;
            }
        }

        // In demo mode, any touch shorter than half a second is ignored, so only long presses
        // steer.
        if (tap_timer < 0.5f && _gameManager.isDemo) {
            return false;
        }
        //ジョイパッドを使ってる
        if (joystickOnDran) {
            return false;
        }
        if (!this.gameObject.activeSelf) {
            return false;
        }

        //Tapを検知してからまだ一定時間がたっていない
        if (tap_timer == 0) {
            return false;
        }
        if (fairyObject.activeSelf) {
            return false;
        }
        if (tipsObject != null) {
            if (tipsObject.activeSelf) {
                return false;
            }
        }
        //Mapの操作はしたくない
        if (buttonNGUI_AutoMove.state != UIButtonColor.State.Normal && buttonNGUI_AutoMove.state != UIButtonColor.State.Hover) {
            // Touching a HUD button forces the timer past 0.5. Releasing it is then never read as
            // a short tap that moves the player.
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_Map.state != UIButtonColor.State.Normal && buttonNGUI_Map.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_Item.state != UIButtonColor.State.Normal && buttonNGUI_Item.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_Arrow.state != UIButtonColor.State.Normal && buttonNGUI_Arrow.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_DoranArrow.state != UIButtonColor.State.Normal && buttonNGUI_DoranArrow.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_DoranAttack.state != UIButtonColor.State.Normal && buttonNGUI_DoranAttack.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }
        if (buttonNGUI_DoranSkip.state != UIButtonColor.State.Normal && buttonNGUI_DoranSkip.state != UIButtonColor.State.Hover) {
            tap_timer = 1f;
            return false;
        }


        now_joystick_no = -1;
        // touch中の状態
        if (Input.GetMouseButton(0) && tap_timer >= 0.5f) {
            Vector3 mousePos = Input.mousePosition;
            Vector2 tapPos = new Vector2();
            tapPos.x = mousePos.x;
            tapPos.y = mousePos.y;

            float x, y;
            int rel_x, rel_y;
            if (Screen.width > Screen.height) {
                var scale = gamePanel.transform.localScale.x;
                // In landscape, the screen height spans 960/scale panel units. At scale 1 on a
                // 1920x1080 screen, a tap at (1200, 540) gives x = 960*240/1080 ≈ 213 and y = 0.
                // That rounds to rel_x 2 and rel_y 0, which becomes direction 2.
                x = (tapAreaWidth / scale) * Screen.width / Screen.height * (tapPos.x - (Screen.width / 2)) / Screen.width;
                y = (tapAreaHeight / scale) * (tapPos.y - (Screen.height / 2)) / Screen.height;
                rel_x = (int)((x + ((x > 0) ? chip_size_half : -chip_size_half)) / chip_size);
                rel_y = (int)((y + ((y > 0) ? chip_size_half : -chip_size_half)) / chip_size);
            } else {
                var scale = gamePanel.transform.localScale.x;
                // In portrait, the screen width spans 960/scale units instead, and the same
                // rounding to chips follows.
                y = (tapAreaWidth / scale) * Screen.height / Screen.width * (tapPos.y - (Screen.height / 2)) / Screen.height;
                x = (tapAreaHeight / scale) * (tapPos.x - (Screen.width / 2)) / Screen.width;
                rel_x = (int)((x + ((x > 0) ? chip_size_half : -50)) / chip_size);
                rel_y = (int)((y + ((y > 0) ? chip_size_half : -50)) / chip_size);
            }

            // Only offsets on a straight line or an exact diagonal give a direction. (2, 1), for
            // example, leaves now_joystick_no at -1.
            if (rel_x == 0) {
                if (rel_y > 0) {
                    now_joystick_no = 0;
                } else if (rel_y < 0) {
                    now_joystick_no = 4;
                }
            } else if (rel_y == 0) {
                if (rel_x > 0) {
                    now_joystick_no = 2;
                } else if (rel_x < 0) {
                    now_joystick_no = 6;
                }
            } else if (Mathf.Abs(rel_x) == Mathf.Abs(rel_y)) {
                if (rel_x > 0) {
                    if (rel_y > 0) {
                        now_joystick_no = 1;
                    } else if (rel_y < 0) {
                        now_joystick_no = 3;
                    }
                } else if (rel_x < 0) {
                    if (rel_y > 0) {
                        now_joystick_no = 7;
                    } else if (rel_y < 0) {
                        now_joystick_no = 5;
                    }
                }
            }

            return true;
        }
        // Short tap: a left release, or the right button held, with under half a second elapsed.
        if ((Input.GetMouseButtonUp(0) || Input.GetMouseButton(1))) { // 短いタップ
            // touch end
            if (tap_timer < 0.5f) {
                Vector3 mousePos = Input.mousePosition;
                Vector2 tapPos = new Vector2();
                tapPos.x = mousePos.x;
                tapPos.y = mousePos.y;
                bool isRight = Input.GetMouseButton(1);

                float x, y;
                int rel_x, rel_y;
                if (Screen.width > Screen.height) {
                    var scale = gamePanel.transform.localScale.x;
                    x = (tapAreaWidth / scale) * Screen.width / Screen.height * (tapPos.x - (Screen.width / 2)) / Screen.width;
                    y = (tapAreaHeight / scale) * (tapPos.y - (Screen.height / 2)) / Screen.height;
                    rel_x = (int)((x + ((x > 0) ? chip_size_half : -50)) / chip_size);
                    rel_y = (int)((y + ((y > 0) ? chip_size_half : -50)) / chip_size);
                } else {
                    var scale = gamePanel.transform.localScale.x;
                    y = (tapAreaWidth / scale) * Screen.height / Screen.width * (tapPos.y - (Screen.height / 2)) / Screen.height;
                    x = (tapAreaHeight / scale) * (tapPos.x - (Screen.width / 2)) / Screen.width;
                    rel_x = (int)((x + ((x > 0) ? chip_size_half : -50)) / chip_size);
                    rel_y = (int)((y + ((y > 0) ? chip_size_half : -50)) / chip_size);
                }

                DIRECTION attackDir = DIRECTION.NONE;

                bool inRange = Mathf.Abs(rel_x) <= 1 && Mathf.Abs(rel_y) <= 1;

                //もし、自分のマスをタップしたら、アクションメニューを開く
                if (!isRight && rel_x == 0 && rel_y == 0) {
                    if (isChangeDirectionMode) {
                        if (isDranAction == 0) {
                            pushAttack = true;
                        } else if (isDranAction == 1) {
                            pushBow = true;
                        } else if (isDranAction == 2) {
                            pushSkip = true;
                        }
                        isChangeDirectionMode = false;
                    } else {
                        isChangeDirectionMode = true;
                    }
                    _playerDispManager.SetChangeDirectionMode(isChangeDirectionMode);
                    return false;
                }
                if (isRight) { // 方向変更のタップ
                    // Dividing by the larger component and flooring reduces the offset to one
                    // step. (3, 1) gives (1, 0), which is direction 2. (-1, -3) gives (-1, -1),
                    // which is direction 5, because flooring -0.33 yields -1.
                    int maxPos = System.Math.Max(System.Math.Abs(rel_x), System.Math.Abs(rel_y));
                    int dx = (int)System.Math.Floor(1f * rel_x / maxPos);
                    int dy = (int)System.Math.Floor(1f * rel_y / maxPos);

                    if (dx == -1 && dy == -1) {
                        setDirection(5);
                    } else if (dx == 0 && dy == -1) {
                        setDirection(4);
                    } else if (dx == 1 && dy == -1) {
                        setDirection(3);
                    } else if (dx == -1 && dy == 0) {
                        setDirection(6);
                    } else if (dx == 1 && dy == 0) {
                        setDirection(2);
                    } else if (dx == -1 && dy == 1) {
                        setDirection(7);
                    } else if (dx == 0 && dy == 1) {
                        setDirection(0);
                    } else if (dx == 1 && dy == 1) {
                        setDirection(1);
                    }
                    return false;
                }

                if (inRange) {
                    // The enemy check is made only for the eight neighbouring cells, and the y
                    // offset is negated before it reaches the engine.
                    attackDir = PlayerManager.Instance.IsReadyAttackForEnemy(rel_x, -rel_y);
                }
                // A tap elsewhere while the action mode is open only closes the mode. The attack
                // found above is dropped.
                if (isChangeDirectionMode) {
                    isChangeDirectionMode = false;
                    _playerDispManager.SetChangeDirectionMode(isChangeDirectionMode);
                    return false;
                }
                if (attackDir != DIRECTION.NONE) {
                    RogueEngine.Instance.PlayerAutoAttack(attackDir);
                }
                else {
                    // Otherwise the player walks toward the tapped chip, but only if the engine
                    // accepts that offset.
                    if (RogueEngine.Instance.PlayerReadyAutoMove(rel_x, -rel_y)) {
                        RogueEngine.Instance.PlayerAutoMoveRelative(rel_x, -rel_y);
                    }
                }
            }
        }

        return true;
    }

    public void TutorialLookAt(int rel_x, int rel_y) {
        // Uses the same offset-to-direction table as the right-button turn, with y positive
        // upward. (0, 0) or any offset beyond one chip leaves the direction unchanged.
        if (rel_x == -1 && rel_y == -1) {
            setDirection(5);
        }
        else if (rel_x == 0 && rel_y == -1) {
            setDirection(4);
        }
        else if (rel_x == 1 && rel_y == -1) {
            setDirection(3);
        }
        else if (rel_x == -1 && rel_y == 0) {
            setDirection(6);
        }
        else if (rel_x == 1 && rel_y == 0) {
            setDirection(2);
        }
        else if (rel_x == -1 && rel_y == 1) {
            setDirection(7);
        }
        else if (rel_x == 0 && rel_y == 1) {
            setDirection(0);
        }
        else if (rel_x == 1 && rel_y == 1) {
            setDirection(1);
        }
    }

    public void TutorialClick(int x, int y) {
        DIRECTION attackDir = DIRECTION.NONE;

        TutorialLookAt(x, y);
        // As with a real tap, the y offset is negated before it is passed to the engine.
        attackDir = PlayerManager.Instance.IsReadyAttackForEnemy(x, -y);
        if (attackDir != DIRECTION.NONE) {
            RogueEngine.Instance.PlayerAutoAttack(attackDir);
        } else {
            // Unlike a real tap, this moves without first asking PlayerReadyAutoMove.
            RogueEngine.Instance.PlayerAutoMoveRelative(x, -y);
        }
    }

    public void TutorialOpenAction(bool enable) {
        _playerDispManager.SetChangeDirectionMode(enable);
    }

    public void SetLandscapeMode() {
    }
    public void SetPortraitMode() {
    }

    // 各ボタンで利用
    public void SetDranButton(int actionType) {
        SoundManager.PlaySE("button_on");
        // Remembers the action for the own-cell tap. Every Is...Press method that reports true
        // calls this, so each press also plays the button sound.
        isDranAction = actionType;
        _playerDispManager.SetDranButton(actionType);
    }

    public void SetDranButtonAttack() {
        SetDranButton(0);
    }

    public void SetDranButtonBow() {
        SetDranButton(1);
    }
    public void SetDranButtonSkip() {
        SetDranButton(2);
    }

    public void TapMoveArea() {
        TapAndMoveCommand();
    }

    public void unsetChangeDirectionMode() {
        isChangeDirectionMode = false;
        _playerDispManager.SetChangeDirectionMode(isChangeDirectionMode);
    }

    public void SetChangeDirectionMode() {
        isChangeDirectionMode = true;
        _playerDispManager.SetChangeDirectionMode(isChangeDirectionMode);
    }
    public void SetActiveUI(bool active) {
        this.gameObject.SetActive(active);
        footerButton.SetActive(active);
    }

    public void SetHalfActiveUI(bool active) {
    }
}
