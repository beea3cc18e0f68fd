using System;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using UnityEngine;


public class InputManager : MonoBehaviour
{
    // ------- Enum ----------------------------------------------------- PRIVATE --
    public enum KEYTYPE
    {
        /// <summary>
        /// 上を向いて移動 or 上の斜めに移動（上を向いてDash移動は Action）
        /// </summary>
        move_up = 0,
        /// <summary>
        /// 下を向いて移動 or 下の斜めに移動
        /// </summary>
        move_down = 1,
        /// <summary>
        /// 左を向いて移動 or 左の斜めに移動
        /// </summary>
        move_left = 2,
        /// <summary>
        /// 右を向いて移動 or 右の斜めに移動
        /// </summary>
        move_right = 3,
        /// <summary>
        /// ボタンX/Z、マウス左、方向→押し時。体の向きに攻撃
        /// </summary>
        action_attack = 4,
        /// <summary>
        /// ボタンO/A、マウス右
        /// </summary>
        action_skip = 5,
        /// <summary>
        /// 方向キー地上以外
        /// </summary>
        action_shot = 6,
        /// <summary>
        /// 長押し&Dash（現時点で運用未定）
        /// </summary>
        action_use = 7,
        /// <summary>
        /// 使用中のアイテムの使い方を確認、Dismiss
        /// </summary>
        PUSH_STATUS = 9,
        /// <summary>
        /// true:長押し=Dash/false:長押し=カーソルキー＋Dash（斜め移動しない)
        /// </summary>
        hold_dash = 10,
        /// <summary>
        /// true:長押し=Direction/false:長押し=カーソルキー(向きを変更する)
        /// </summary>
        hold_direction = 11,
        /// <summary>
        /// ログウインドウ
        /// </summary>
        push_logs = 13,
        /// <summary>
        /// Each value is used as a bit position, 1 &lt;&lt; value, in the input bitmask. The values
        /// 0 to 30 each appear exactly once across the enum, so every flag fits in a 32-bit int
        /// below the sign bit.
        /// </summary>
        select_fang_left = 14,
        select_fang_right = 15,
        select_ok_skill_diaLog = 17,
        select_close_skill_diaLog = 18,
        /// <summary>
        /// ui全体→titleのボタン/Enter
        /// </summary>
        ui_submit = 19,
        /// <summary>
        /// ui全体→titleのボタン
        /// </summary>
        ui_cancel = 20,
        look_up = 21,
        look_down = 22,
        look_left = 23,
        look_right = 24,
        select_inventory_up = 25,
        select_inventory_down = 26,
        select_inventory_left = 27,
        select_inventory_right = 28,
        push_map = 29,
        use_item = 30,
        /// <summary>
        /// These three fill the gaps left at 16, 8 and 12 in the ordered list above.
        /// </summary>
        throw_item = 16,
        restrict_diagonal = 8,
        fairy_auto = 12,
    };

    // ------- Const ---------------------------------------------------- PRIVATE --
    private const float skipWaitTime = 0.2f;
    // ------- Static-Variable ------------------------------------------ PRIVATE --
    private static InputManager instance = null;
    // --------------------------------------------------------------- PROPERTY --
    public static InputManager Instance { get { return instance; } }
    /// <summary>
    /// Reports the value last passed to SetActive. It starts true.
    /// </summary>
    public bool IsActiveFlag => isActiveFlag;

    // ------- Static-Method -------------------------------------------- PRIVATE --

    // ------- Variable ------------------------------------------------- PRIVATE --
    KeyCodeManager keyCodeManager;
    bool isActiveFlag = true;

    /// <summary>
    /// Assigned from outside. OnUpdate reads its tutorial filter and the states of its on-screen
    /// buttons.
    /// </summary>
    public UIController _uiController;

    /// <summary>
    /// Set by WaitClearLock. While true, OnUpdate publishes nothing until every bit other than 512
    /// and 2048 is released.
    /// </summary>
    bool isClearWait = false;
	/// <summary>
	/// [0] holds the published bits, [1] the raw bits gathered this frame, and [2] the raw bits of
	/// the previous frame, which are used to find buttons that are still held.
	/// </summary>
	int[] keyBuffer = new int[3];

    /// <summary>
    /// 除外対象キー
    /// </summary>
    int filter = 0;

    /// <summary>
    /// キー入力遅延を防止
    /// </summary>
    float skip_wait = 0f;

    /// <summary>
    /// キーエミュレータキュー
    /// </summary>
    Queue<int> keyEmurate = new Queue<int>();
    // --------------------------------------------------------------- METHOD --
    /// <summary>
    /// 初期化等
    /// </summary>
    private void Awake() {
        //SharedInstanceを設定する
        if (instance == null) {
            // Only the first instance to wake is registered as instance and given a
            // KeyCodeManager.
            instance = this;
            keyCodeManager = new KeyCodeManager();
        }
    }

    /// <summary>
    /// 再開フラグを立てる
    /// </summary>
    public void SetActive(bool isActive) {
        // Takes effect at the next OnUpdate. While false, raw bits are still gathered into
        // keyBuffer[1] but keyBuffer[0] stays 0, and skip_wait does not count down.
        this.isActiveFlag = isActive;
    }

    public void WaitClearLock() {
        // OnUpdate clears the lock itself on the first frame in which no bits other than 512 and
        // 2048 are held.
        isClearWait = true;
    }

    public int GetBuffer() {
        // Returns the published bits from the last OnUpdate, which are 0 on any frame where
        // OnUpdate returned early.
        return keyBuffer[0];
    }

    public void SetFilter(KEYTYPE keyType) {
        // Filters accumulate until ResetFilter. The & 0x1F keeps the shift between 0 and 31. For
        // example, SetFilter(KEYTYPE.push_logs) adds bit 13, value 8192.
        filter |= (1 << ((int)keyType & 0x1F));
    }

    public void ResetFilter() {
        // Removes every filter bit at once. There is no way to remove a single key.
        filter = 0x00000000;
    }

    public void ClearEmurate() {
        keyEmurate.Clear();
    }

    public void AddEmurate(int key) {
        // Each queued int is a whole bitmask. The head of the queue replaces real input in
        // OnUpdate until NextEmurate removes it.
        keyEmurate.Enqueue(key);
    }

    public void NextEmurate() {
        if(keyEmurate.Count > 0) {
            // Does nothing on an empty queue.
            keyEmurate.Dequeue();
        }
    }

    public bool IsEmurateing() {
        return keyEmurate.Count > 0 ? true : false;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    public void OnUpdate() {
		// The previous raw bits move to [2] before [0] and [1] are zeroed. As a result, every
		// early return below publishes no input for this frame, and the next frame compares
		// against 0.
		keyBuffer[2] = keyBuffer[1];
		keyBuffer[0] = 0;
		keyBuffer[1] = 0;

        // Nothing is read while the tutorial filter is shown.
        if(_uiController._filterTutorial.isActiveAndEnabled) {
            return;
        }

        // While the escape manager's window is open, input is left to it and nothing is published.
        if (MonoSingleton<EscapeKeyManager>.HasInstance && MonoSingleton<EscapeKeyManager>.instance.IsOpen)
        {
            // EscapeManagerの管轄なので処理しない
            return;
        }
        else {
            // Normal play reads everything below. When the skill dialog is open, only the four
            // dialog bits in the other branch are produced.
            if (MonoSingleton<GameManager>.instance.isSkillDiaLogOpen == false)
            {
                // G and T count only while the inventory is open, and G wins if both go down in
                // the same frame.
                if(MonoSingleton<GameManager>.Instance.isInventoryOpen) {
                    if(Input.GetKeyDown(KeyCode.G)) {
                        keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.use_item);
                    } else if(Input.GetKeyDown(KeyCode.T)) {
                        keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.throw_item);
                    }
                }

                // Keypad keys set look bits only on the frame they go down, and only one keypad
                // key is taken per frame, in this order. 2097152, 4194304, 8388608 and 16777216
                // are 1 << 21 to 1 << 24, the values of look_up, look_down, look_left and
                // look_right. Keypad7, for example, sets up and left, the pair isLookNORTHWEST
                // tests.
                if (Input.GetKeyDown(KeyCode.Keypad7))
                {
                    keyBuffer[1] |= 2097152;
                    keyBuffer[1] |= 8388608;
                }
                else  if (Input.GetKeyDown(KeyCode.Keypad9))
                {
                    keyBuffer[1] |= 2097152;
                    keyBuffer[1] |= 16777216;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad1))
                {
                    keyBuffer[1] |= 4194304;
                    keyBuffer[1] |= 8388608;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad3))
                {
                    keyBuffer[1] |= 4194304;
                    keyBuffer[1] |= 16777216;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad8))
                {
                    keyBuffer[1] |= 2097152;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad4))
                {
                    keyBuffer[1] |= 8388608;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad6))
                {
                    keyBuffer[1] |= 16777216;
                }
                else if (Input.GetKeyDown(KeyCode.Keypad2))
                {
                    keyBuffer[1] |= 4194304;
                }

                // Arrow keys and WASD are read while held. Up wins over down and right wins over
                // left, while one vertical and one horizontal key combine into a diagonal.
                if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
                {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.move_up);
                }
                else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
                {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.move_down);
                }
                if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
                {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.move_right);
                }
                else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
                {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.move_left);
                }

                // For each bound action, a key going down this frame sets that action's flag.
                // Gamepad buttons 0 and 1 are skipped while the inventory is open.
                foreach(KeyValuePair<KEYTYPE, List<KeyCode>> cashing in keyCodeManager.GetCashes()) {
                    KEYTYPE keyType = cashing.Key;
                    List<KeyCode> keyCodes = cashing.Value;

                    foreach(KeyCode keyCode in keyCodes) {
                        //[keyCode == KeyCode.JoystickButton0 || keyCode == KeyCode.JoystickButton1]は、インベントリーを開いている時は、UIの操作を行いたいので、アクションの判定から外す措置
                        if (MonoSingleton<GameManager>.instance.isInventoryOpen && (keyCode == KeyCode.JoystickButton0 || keyCode == KeyCode.JoystickButton1))
                        { continue; }

                        if (keyCodeManager.HasKey(keyCode) && Input.GetKeyDown(keyCode)) {
                            keyBuffer[1] |= keyCodeManager.GetActionFlag(keyType);
                        }
                    }

                    // Hold actions set their flag on every frame a bound key is down. This loop
                    // sits inside the outer loop, so it runs once per cache entry, and OR-ing the
                    // same flags again gives the same bits.
                    foreach(KEYTYPE holdKey in keyCodeManager.holdKeys) {
                        List<KeyCode> holdKeyCodes = keyCodeManager.GetKeyCodes(holdKey);
                        foreach(KeyCode keyCode in holdKeyCodes) {
                            if(Input.GetKey(keyCode)) {
                                keyBuffer[1] |= keyCodeManager.GetActionFlag(holdKey);
                            }
                        }
                    }
                }
            }
            else if (MonoSingleton<GameManager>.Instance.isSkillDiaLogOpen == true)
            {
                // Only one dialog bit is produced per frame, checked in the order right, left,
                // cancel, confirm. Cancel and attack keys become the close and OK dialog bits.
                if(keyCodeManager.OnKeyDown(KEYTYPE.select_fang_right)) {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.select_fang_right);
                } else if(keyCodeManager.OnKeyDown(KEYTYPE.select_fang_left)) {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.select_fang_left);
                } else if(keyCodeManager.OnKeyDown(KEYTYPE.ui_cancel)) {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.select_close_skill_diaLog);
                } else if(keyCodeManager.OnKeyDown(KEYTYPE.action_attack)) {
                    keyBuffer[1] |= keyCodeManager.GetActionFlag(KEYTYPE.select_ok_skill_diaLog);
                }
            }

            // On-screen buttons are added in both branches. Direction indices 0, 4, 6 and 2 set 1,
            // 2, 4 and 8 (move_up, move_down, move_left, move_right), while 7, 5, 3 and 1 set two
            // of these at once. For example, 7 sets 5, which is up plus left.
            if (_uiController != null)
            {
                if (_uiController.IsDirectionButtonPress(0)) { keyBuffer[1] |= 1; }
                if (_uiController.IsDirectionButtonPress(4)) { keyBuffer[1] |= 2; }
                if (_uiController.IsDirectionButtonPress(6)) { keyBuffer[1] |= 4; }
                if (_uiController.IsDirectionButtonPress(2)) { keyBuffer[1] |= 8; }

                if (_uiController.IsDirectionButtonPress(7)) { keyBuffer[1] |= 5; }
                if (_uiController.IsDirectionButtonPress(5)) { keyBuffer[1] |= 6; }
                if (_uiController.IsDirectionButtonPress(3)) { keyBuffer[1] |= 10; }
                if (_uiController.IsDirectionButtonPress(1)) { keyBuffer[1] |= 9; }

                // 16, 32 and 64 are the attack, skip and shot bits. The item button sets bit 27,
                // the same bit as select_inventory_left.
                if (_uiController.IsAttackButtonPress()) { keyBuffer[1] |= 16; }
                if (_uiController.IsSkipButtonPress()) { keyBuffer[1] |= 32; }

                if (_uiController.IsItemButtonPress()) { keyBuffer[1] |= 1 << 27; }

                if (_uiController.IsArrowButtonPress()) { keyBuffer[1] |= 64; }

                // Change-direction buttons add 2048, the hold_direction bit, to the matching
                // direction bits. For example, index 7 gives 2053 = 2048 + 5.
                if (_uiController.IsChangeDirectionButtonPress(0)) { keyBuffer[1] |= 2049; }
                if (_uiController.IsChangeDirectionButtonPress(4)) { keyBuffer[1] |= 2050; }
                if (_uiController.IsChangeDirectionButtonPress(6)) { keyBuffer[1] |= 2052; }
                if (_uiController.IsChangeDirectionButtonPress(2)) { keyBuffer[1] |= 2056; }
                if (_uiController.IsChangeDirectionButtonPress(7)) { keyBuffer[1] |= 2053; }
                if (_uiController.IsChangeDirectionButtonPress(5)) { keyBuffer[1] |= 2054; }
                if (_uiController.IsChangeDirectionButtonPress(3)) { keyBuffer[1] |= 2058; }
                if (_uiController.IsChangeDirectionButtonPress(1)) { keyBuffer[1] |= 2057; }
            }

            // Filtered bits are removed before emulation, so an emulated value is published
            // unfiltered. While the queue has entries, its head replaces all real input and only a
            // real skip press (32) is kept on top. Peek leaves the head in place, so it repeats on
            // every frame until NextEmurate.
            keyBuffer[1] &= ~filter;
            if(keyEmurate.Count > 0) {
                if ((keyBuffer[1] & 32) != 0) {
                    keyBuffer[1] = keyEmurate.Peek() | 32;
                } else {
                    keyBuffer[1] = keyEmurate.Peek();
                }
            }
		}


		// While waiting for release, any held bit other than 512 (PUSH_STATUS) and 2048
		// (hold_direction) causes a return with nothing published. The wait ends on the first
		// frame without such bits.
		if(isClearWait) {
			if((keyBuffer[1] & ~((1 << 9) | (1 << 11))) != 0) {
				return;
			}
			isClearWait = false;
		}

		if(!isActiveFlag) {
			return;
		}

		// The raw bits are published, and then one-shot bits held on both this frame and the last
		// are removed.
		keyBuffer[0] = keyBuffer[1];

		// push holds the bits set in both frames. XOR clears each listed bit, since it is known to
		// be set in keyBuffer[0]. For example, attack held for two frames gives 16 on the first
		// frame, where the previous frame was 0, and nothing on the second. The listed bits are
		// attack 16, shot 64 and bits 14, 15, 25, 26, 27 and 28. Skip (32) is not listed, so it
		// repeats while held.
		int push = keyBuffer[1] & keyBuffer[2];

		if ((push & 16 ) != 0) { keyBuffer[0] = keyBuffer[0] ^ 16; }
		if ((push & 64 ) != 0) { keyBuffer[0] = keyBuffer[0] ^ 64; }
		if ((push & 16384) != 0) { keyBuffer[0] = keyBuffer[0] ^ 16384; }
		if ((push & 32768) != 0) { keyBuffer[0] = keyBuffer[0] ^ 32768; }
		if ((push & 33554432) != 0) { keyBuffer[0] = keyBuffer[0] ^ 33554432; }
		if ((push & 67108864) != 0) { keyBuffer[0] = keyBuffer[0] ^ 67108864; }
		if ((push & 134217728) != 0) { keyBuffer[0] = keyBuffer[0] ^ 134217728; }
		if ((push & 268435456) != 0) { keyBuffer[0] = keyBuffer[0] ^ 268435456; }

		// キーリピートを防ぐための処置
		if (skip_wait > 0) {
			skip_wait -= Time.deltaTime;
			if(skip_wait < 0) {
				skip_wait = 0;
			}
		}
    }
    /// <summary>
    /// 何か入力が行われているかチェック
    /// </summary>
    public bool isPushAny() {
        // Bits 512 and 2048 are ignored, the same pair the clear-wait check ignores.
        int t_flag = ~((1 << 9) | (1 << 11));		//512+2048
		if ((keyBuffer[0] & t_flag) != 0) {
            return true;
		}
        return false;
    }

    /// <summary>
    /// いずれかのプレイヤーの向きを方向キーが押されているか
    /// </summary>
    public bool isPushLook() {
        // A diagonal look requires both of its straight bits, so this is true exactly when any of
        // bits 21 to 24 is set.
        return isLookNORTH() || isLookSOUTH() || isLookEAST() || isLookWEST()
               || isLookNORTHEAST() || isLookNORTHWEST() || isLookSOUTHEAST() || isLookSOUTHWEST();
    }
    /// <summary>
    /// Keypad8を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookNORTH() {
        int t_flag = (1 << 21);		//2097152
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad2を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookSOUTH() {
        int t_flag = (1 << 22);		//4194304
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad6を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookEAST() {
        int t_flag = (1 << 24);		//16777216
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad4を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookWEST() {
        int t_flag = (1 << 23);		//8388608
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad9を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookNORTHEAST() {
        // Both bits must be set. One of them alone counts only as the straight look.
        int t_flag0 = (1 << 21);		//2097152
        int t_flag1 = (1 << 24);
		if ((keyBuffer[0] & t_flag0) != 0 && (keyBuffer[0] & t_flag1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad7を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookNORTHWEST() {
        int t_flag0 = (1 << 21);		//2097152
        int t_flag1 = (1 << 23);
		if ((keyBuffer[0] & t_flag0) != 0 && (keyBuffer[0] & t_flag1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad3を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookSOUTHEAST() {
        int t_flag0 = (1 << 22);		//4194304
        int t_flag1 = (1 << 24);
		if ((keyBuffer[0] & t_flag0) != 0 && (keyBuffer[0] & t_flag1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad1を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isLookSOUTHWEST() {
        int t_flag0 = (1 << 22);		//4194304
		if ((keyBuffer[0] & t_flag0) != 0 && (keyBuffer[0] & (1 << 23)) != 0) {
		     return true;
		}
        return false;
	}
    /// <summary>
    /// Gキーを押しているかどうか
    /// </summary>
    /// <returns>	[true]ボタンがオンの状態、[false]ボタンがオフの状態</returns>
    public bool isUseItem() {
        // Bit 30 is KEYTYPE.use_item, set from G while the inventory is open or by its bound keys.
        int t_flag = (1 << 30);		//1073741824
        if ((keyBuffer[0] & t_flag) != 0) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tキーを押しているかどうか
    /// </summary>
    /// <returns>	[true]ボタンがオンの状態、[false]ボタンがオフの状態</returns>
    public bool isThrowItem() {
        // Bit 16 is KEYTYPE.throw_item.
        int t_flag = (1 << 16);
        return (keyBuffer[0] & t_flag) != 0;
    }

    public bool isFairyAuto() {
        // An enum's GetHashCode returns its underlying int here, so this is bit 12, the same as 1
        // << (int)KEYTYPE.fairy_auto.
        int flag = 1<<KEYTYPE.fairy_auto.GetHashCode();
        return (keyBuffer[0] & flag) != 0;
    }

    /// <summary>
    /// 方向キー以外のいずれかが押されているか
    /// </summary>
    public bool isPushMove() {
        // True when any bit other than the four movement bits 0 to 3 is published. For example,
        // attack alone (16) gives true and up alone (1) gives false.
        int t_flag = ~((1 << 0) | (1 << 1) | (1 << 2) | (1 << 3));		//1+2+4+8
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}

    /// <summary>
    /// Keypad8かW と 方向制限Keypad2、Sのどちらもを押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionNORTH() {
        // Bit 8 is KEYTYPE.restrict_diagonal. While it is set, all four straight direction checks
        // report false, but the diagonal checks below do not look at it.
        int t_flag_1 = (1 << 8);	//256
		if ((keyBuffer[0] & t_flag_1) != 0) {
		    return false;
		}

        int t_flag_0 = 1;
		if ((keyBuffer[0] & t_flag_0) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad2かS と 方向制限Keypad8、Wの　どちらもを押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionSOUTH() {
        int t_flag_1 = (1 << 8);	//256
		if ((keyBuffer[0] & t_flag_1) != 0) {
		    return false;
		}
        int t_flag_0 = 2;
		if ((keyBuffer[0] & t_flag_0) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad4かA と 方向制限Keypad6と　Dのどちらもを押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionWEST() {
        int t_flag_1 = (1 << 8);	//256
		if ((keyBuffer[0] & t_flag_1) != 0) {
		    return false;
		}

        int t_flag_0 = 4;
		if ((keyBuffer[0] & t_flag_0) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad6かD と 方向制限Keypad4と　Aのどちらもを押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionEAST() {
        int t_flag_1 = (1 << 8);	//256
		if ((keyBuffer[0] & t_flag_1) != 0) {
		    return false;
		}

        int t_flag_0 = 8;
		if ((keyBuffer[0] & t_flag_0) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad9 と 方向制限+Keypad6、+Keypad8のどちらも押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionNORTHEAST() {
        // A diagonal needs both movement bits. For example, 9 (up plus right) makes this true, and
        // isDirectionNORTH and isDirectionEAST also report true for it unless bit 8 is set.
        int t_flag_0 = 1;
        int t_flag_1 = 8;
		if ((keyBuffer[0] & t_flag_0) != 0 && (keyBuffer[0] & t_flag_1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad7 と 方向制限Keypad4、Keypad8のどちらも押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionNORTHWEST() {
        int t_flag_0 = 1;
        int t_flag_1 = 4;
		if ((keyBuffer[0] & t_flag_0) != 0 && (keyBuffer[0] & t_flag_1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad3 と 方向制限Keypad6、Keypad2のどちらも押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionSOUTHEAST() {
        int t_flag_0 = 2;
        int t_flag_1 = 8;
		if ((keyBuffer[0] & t_flag_0) != 0 && (keyBuffer[0] & t_flag_1) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Keypad1 と 方向制限Keypad4、Keypad2のどちらも押しているか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isDirectionSOUTHWEST() {
        int t_flag_0 = 2;
        int t_flag_1 = 4;
		if ((keyBuffer[0] & t_flag_0) != 0 && (keyBuffer[0] & t_flag_1) != 0) {
		    return true;
		}
        return false;
	}

	/// <summary>
    /// X、Z、①を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushAttack() {
        int t_flag = (1 << 4);		//16
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
	/// <summary>
    /// O、A、②を押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushSkip() {
		// The window set by SetSkipWait blocks this for 0.2 seconds even when the skip bit is
		// published.
		if(skip_wait > 0) {
			return false;
		}
        int t_flag = (1 << 5);		//32
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// Shiftキーを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushShot() {
        int t_flag = (1 << 6);		//64
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
		return false;
	}
    /// <summary>
    /// Shiftキーを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushUpPickup() {
		// Always reports false without reading any input.
		return false;
	}

    /// <summary>
    /// し　フ　ト　の左を選ぶ
    /// </summary>
    /// <returns></returns>
    public bool SelectFangLeft() {
        // Bit 14 is one of the one-shot bits, so holding the key selects only once.
        int t_flag = 1 << (int)KEYTYPE.select_fang_left;
		return (keyBuffer[0] & t_flag) != 0;
    }

    public bool SelectFangRight() {
        // Bit 15 is also one-shot.
        int t_flag = 1 << (int)KEYTYPE.select_fang_right;
		return (keyBuffer[0] & t_flag) != 0;
    }

    public bool SelectCloseSkillDiaLog() {
        int t_flag = 1 << (int)KEYTYPE.select_close_skill_diaLog;
		return (keyBuffer[0] & t_flag) != 0;
	}

	public bool SelectOkSkillDiaLog() {
        int t_flag = 1 << (int)KEYTYPE.select_ok_skill_diaLog;
        return (keyBuffer[0] & t_flag) != 0;
	}

    public bool SelectInventoryUp() {
        // Bits 25 to 28 for the inventory moves are all one-shot, so a held key moves the
        // selection only once.
        int t_flag = 1 << (int)KEYTYPE.select_inventory_up;
        return (keyBuffer[0] & t_flag) != 0;
    }

    public bool SelectInventoryDown() {
        int t_flag = 1 << (int)KEYTYPE.select_inventory_down;
        return (keyBuffer[0] & t_flag) != 0;
    }

    public bool SelectInventoryLeft() {
        int t_flag = 1 << (int)KEYTYPE.select_inventory_left;
        return (keyBuffer[0] & t_flag) != 0;
    }

    public bool SelectInventoryRight() {
        int t_flag = 1 << (int)KEYTYPE.select_inventory_right;
        return (keyBuffer[0] & t_flag) != 0;
    }

    /// <summary>
    /// 使うを押しているかどうかをチェック
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushUse()
    {
        // Bit 7 is KEYTYPE.action_use.
        int t_flag = (1 << 7);      //128
        if ((keyBuffer[0] & t_flag) != 0)
        {
            return true;
        }
        return false;
    }
	/// <summary>
    /// Pを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushStatus() {
        // Bit 9 is PUSH_STATUS. isPushAny and the clear-wait check both ignore it.
        int t_flag = (1 << 9);		//512
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
		return false;
	}
	/// <summary>
    /// Lを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushLogs()
    {
        // The enum's GetHashCode gives 13, so this tests 8192.
        int t_flag = (1 << KEYTYPE.push_logs.GetHashCode());		//8192
        return (keyBuffer[0] & t_flag) != 0;
	}
	/// <summary>
    /// Mを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushMap() {
        // Bit 29 is KEYTYPE.push_map.
        int t_flag = (1 << 29);		//536870912
		return (keyBuffer[0] & t_flag) != 0;
	}
	/// <summary>
    /// Aを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushDash() {
        // Bit 10 is KEYTYPE.hold_dash.
        int t_flag = (1 << 10);		//1024
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
	/// <summary>
    /// Sを押しているかどうか
    /// </summary>
    ///
    /// @return	[true]ボタンがオンの状態、[false]ボタンがオフの状態
    public bool isPushDirection() {
        // Bit 11 is hold_direction. The on-screen change-direction buttons also set it.
        int t_flag = (1 << 11);		//2048
		if ((keyBuffer[0] & t_flag) != 0) {
		    return true;
		}
        return false;
	}
    /// <summary>
    /// スキップかアタックを押しているか
    /// </summary>
    public bool isPushTurnPass() {
        // Unlike isPushSkip, this does not check skip_wait, so skip still counts here during the
        // wait.
        int t_flag1 = (1 << 4);
        int t_flag2 = (1 << 5);
		if ((keyBuffer[0] & t_flag1) != 0 || (keyBuffer[0] & t_flag2) != 0) {
		    return true;
		}
        return false;
	}

    public void SetSkipWait() {
        // Restarts the 0.2 second window, which OnUpdate then counts down.
        skip_wait = skipWaitTime;
    }
}
