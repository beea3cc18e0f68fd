/*
 * Keeps, for each action type, the list of Unity KeyCodes bound to it, and answers whether any
 * bound code is pressed this frame or held down. The constructor builds the default bindings and
 * compares a configured key-config version with the id stored in Unity PlayerPrefs. When the
 * stored id is lower, it writes the new id, resets the bindings to the defaults and saves them. It
 * then always loads the "keyConfig" JSON string through RenriRia.CS.PlayerPrefs, falling back to
 * the defaults, resetting on mixed-up two-key entries or filling in missing action types. Remove
 * and Save write the whole dictionary back as indented JSON and flush.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using RenriRia.CS;

public class KeyCodeManager
{
    /// <summary>
    /// KeyCodes at or above this value count as joystick buttons; in Unity's KeyCode enum
    /// JoystickButton0 is 330 and the joystick codes follow it.
    /// </summary>
    private const int joyStickButtonStartIndex = 330;
    /// <summary>
    /// The live bindings that every query reads; loading and resetting replace the whole
    /// dictionary, and GetCashes hands out this same instance.
    /// </summary>
    private Dictionary<InputManager.KEYTYPE, List<KeyCode>> caches;
    /// <summary>
    /// Built once in the constructor; InMemoryReset and the load fallback copy from it through a
    /// JSON round trip.
    /// </summary>
    private Dictionary<InputManager.KEYTYPE, List<KeyCode>> defaultKeyPairs;

    public readonly List<InputManager.KEYTYPE> holdKeys = new List<InputManager.KEYTYPE>()
    {
        InputManager.KEYTYPE.fairy_auto,
        InputManager.KEYTYPE.restrict_diagonal,
    };

    public KeyCodeManager()
    {
        caches = new Dictionary<InputManager.KEYTYPE, List<KeyCode>>();

        defaultKeyPairs = new Dictionary<InputManager.KEYTYPE, List<KeyCode>>()
        {
            {InputManager.KEYTYPE.ui_submit, new List<KeyCode>(){KeyCode.Space, KeyCode.KeypadEnter} },
            {InputManager.KEYTYPE.ui_cancel, new List<KeyCode>(){KeyCode.Escape} },
            {InputManager.KEYTYPE.action_attack, new List<KeyCode>(){KeyCode.Space} },
            {InputManager.KEYTYPE.action_use, new List<KeyCode>(){KeyCode.U} },
            {InputManager.KEYTYPE.action_skip, new List<KeyCode>(){KeyCode.LeftControl} },
            {InputManager.KEYTYPE.action_shot, new List<KeyCode>(){KeyCode.LeftShift} },
            {InputManager.KEYTYPE.select_inventory_up, new List<KeyCode>{KeyCode.R} },
            {InputManager.KEYTYPE.select_inventory_down, new List<KeyCode>{KeyCode.F} },
            {InputManager.KEYTYPE.select_inventory_right, new List<KeyCode>{KeyCode.End} },
            {InputManager.KEYTYPE.select_inventory_left, new List<KeyCode>{KeyCode.Home} },
            {InputManager.KEYTYPE.throw_item, new List<KeyCode>{KeyCode.T} },
            {InputManager.KEYTYPE.use_item, new List<KeyCode>{KeyCode.G} },
            {InputManager.KEYTYPE.select_fang_right, new List<KeyCode>{KeyCode.E} },
            {InputManager.KEYTYPE.select_fang_left, new List<KeyCode>{KeyCode.Q} },
            {InputManager.KEYTYPE.push_logs, new List<KeyCode>{KeyCode.L} },
            {InputManager.KEYTYPE.push_map, new List<KeyCode>{KeyCode.M} },
            {InputManager.KEYTYPE.fairy_auto, new List<KeyCode>{KeyCode.Tab} },
            {InputManager.KEYTYPE.restrict_diagonal, new List<KeyCode>{KeyCode.LeftCommand} },
        };

        // Example: with nothing stored, the id reads as 0; a version of 1 is higher, so the id
        // becomes 1, the bindings reset to defaults and are saved, and later launches skip this
        // branch until the version rises.
        var version = Configure.GetInt("Key_Config", 1);

        int currentKeyConfigId = UnityEngine.PlayerPrefs.GetInt("key_config_id", 0);

        if(currentKeyConfigId < version)
        {
            UnityEngine.PlayerPrefs.SetInt("key_config_id", version);
            InMemoryReset();
            Save();
        }


        // Runs on every construction; right after a reset it reads back the defaults that were
        // just saved.
        SetPlayerPrefsValues();
    }

    public List<KeyCode> GetKeyCodes(InputManager.KEYTYPE keyType)
    {
        // Throws KeyNotFoundException for an action type that has no entry; after construction
        // every default action type has one.
        return caches[keyType];
    }

    public bool OnKeyDown(InputManager.KEYTYPE keyType)
    {
        var codes = GetKeyCodes(keyType);

        // True as soon as any bound code went down this frame; an empty list gives false.
        foreach (var code in codes)
        {
            if (Input.GetKeyDown(code))
            {
                return true;
            }
        }
        return false;
    }

    public bool OnKey(InputManager.KEYTYPE keyType)
    {
        var codes = GetKeyCodes(keyType);
        // Same scan as OnKeyDown, but with the held state, so it stays true on every frame the key
        // remains down.
        foreach (var code in codes)
        {
            if (Input.GetKey(code))
            {
                return true;
            }
        }
        return false;
    }

    private void SetPlayerPrefsValues()
    {
        // Used both as the value returned when no "keyConfig" is stored and as the fallback when
        // the stored text fails to parse.
        var defaultValue = JsonConvert.SerializeObject(defaultKeyPairs, Formatting.Indented);
        var stringValue = RenriRia.CS.PlayerPrefs.GetString("keyConfig", defaultValue);

        try
        {
            caches = JsonConvert.DeserializeObject<Dictionary<InputManager.KEYTYPE, List<KeyCode>>>(stringValue);
        }
        catch
        {
            // This fallback lives only in memory; it is written back only if the check below
            // resets and saves, or if Save is called later.
            caches = JsonConvert.DeserializeObject<Dictionary<InputManager.KEYTYPE, List<KeyCode>>>(defaultValue);
        }

        // 旧バージョン修正用です。
        // 最新のkeyconfigセットアップではボタンが削除されているので、keyconfigがジョイスティックとハードウェアボタンのみで登録されているようならば初期化します
        var hasHardwareButton = false;
        // The check covers the loaded entries with exactly two keys, except ui_submit and ui_cancel,
        // which are not bound on the key binding screen. An entry passes when exactly one of its
        // two codes is a joystick button. If both are on the same side, everything is reset and saved.
        foreach (var pair in caches)
        {
            var codes = pair.Value;
            if (pair.Value.Count == 2 && pair.Key != InputManager.KEYTYPE.ui_submit && pair.Key != InputManager.KEYTYPE.ui_cancel)
            {
                // Example: [LeftShift, JoystickButton0] passes, because the first code is below
                // 330 and the second is at 330; [LeftShift, Tab] fails, because both are below
                // 330. Entries with one code, or with three or more, are never checked.
                var boolean = (int)codes[0] >= joyStickButtonStartIndex && (int)codes[1] < joyStickButtonStartIndex;
                boolean |= (int)codes[0] < joyStickButtonStartIndex && !((int)codes[1] < joyStickButtonStartIndex);

                // A single failing entry resets every action, not just that one, and saves right
                // away; the break keeps this to a single reset.
                if (!boolean)
                {
                    InMemoryReset();
                    Save();
                    hasHardwareButton = true;
                    break;
                }
            }
        }

        // After a reset every default action type is already present, so the fill loop below has
        // nothing to add.
        if (hasHardwareButton)
        {
            return;
        }

        // （旧バージョンデータのロードに対して実行）
        // アップデートに伴い設置キー設定が追加された.
        // 足りないキーをDictionaryに追加する
        foreach (var dat in defaultKeyPairs)
        {
            var keyType = dat.Key;
            var codes = dat.Value;
            // Only missing action types are added; existing entries keep their user-set codes.
            // These additions are not saved here.
            if (!caches.ContainsKey(keyType))
            {
                // Stores the default dictionary's own list instance for this action type, not a
                // JSON copy as InMemoryReset makes.
                InMemroySave(codes, keyType);
            }
        }

    }

    public void InMemoryReset()
    {
        // The serialize/deserialize round trip gives caches its own lists, so edits made to caches
        // after a reset leave defaultKeyPairs unchanged.
        var serializedObject = JsonConvert.SerializeObject(defaultKeyPairs, Formatting.Indented);
        caches = JsonConvert.DeserializeObject<Dictionary<InputManager.KEYTYPE, List<KeyCode>>>(serializedObject);
    }

    /// <summary>
    /// Returns the first action type, in dictionary enumeration order, that holds keyCode, skipping
    /// ui_submit and ui_cancel. The slot named by ignorekeytype and ignoreIndex is passed over.
    /// Example: with action_attack = [Space], looking up Space while ignoring (action_attack, 0)
    /// finds nothing there and moves on. If no other entry matches, it throws.
    /// </summary>
    public InputManager.KEYTYPE GetKeyType(KeyCode keyCode, InputManager.KEYTYPE ignorekeytype, int ignoreIndex)
    {
        foreach (var pair in caches)
        {
            var key = pair.Key;
            var value = pair.Value;

            //ここで除外
            if (key == InputManager.KEYTYPE.ui_submit || key == InputManager.KEYTYPE.ui_cancel)
            {
                continue;
            }
        
            for (int i = 0; i < value.Count; ++i)
            {
                if (value[i] == keyCode)
                {
                    if (ignoreIndex == i && ignorekeytype == key)
                    {
                        continue;
                    }
                    return key;
                }
            }

        }

        throw new System.Exception("Key type doesnt exit");
    }

    /// <summary>
    /// The same search as the overload above, with no slot excluded; it throws a plain Exception
    /// when no entry holds keyCode.
    /// </summary>
    public InputManager.KEYTYPE GetKeyType(KeyCode keyCode)
    {
        foreach (var pair in caches)
        {
            var key = pair.Key;
            var value = pair.Value;

            //ここで除外
            if (key == InputManager.KEYTYPE.ui_submit || key == InputManager.KEYTYPE.ui_cancel)
            {
                continue;
            }

            for (int i = 0; i < value.Count; ++i)
            {
                if (value[i] == keyCode)
                {
                    return key;
                }
            }

        }

        throw new System.Exception("Key type doesnt exit");
    }

    //指定したキーコードが、キー設定に存在するか
    public bool HasKey(KeyCode keyCode, InputManager.KEYTYPE setKeyType, int setIndex)
    {
        foreach (var pair in caches)
        {
            var key = pair.Key;
            var value = pair.Value;

            //ここで除外
            if (key == InputManager.KEYTYPE.ui_submit || key == InputManager.KEYTYPE.ui_cancel)
            {
                continue;
            }
            for (int i = 0; i < value.Count; ++i)
            {
                if (value[i] == keyCode)
                {
                    if (setIndex == i && setKeyType == key)
                    {
                        continue;
                    }
                    return true;
                }
            }
        }

        return false;
    }

    public bool HasKey(KeyCode keyCode)
    {
        // Unlike the other overload, this one also counts ui_submit and ui_cancel, so Space bound
        // only to ui_submit still returns true.
        foreach (var value in caches.Values)
        {
            if (value.Contains(keyCode))
            {
                return true;
            }
        }
        return false;
    }

    public void Remove(InputManager.KEYTYPE keyType, KeyCode keyCode)
    {
        // Removes only the first occurrence of the code; a missing code leaves the list unchanged,
        // but the whole dictionary is still saved.
        caches[keyType].Remove(keyCode);
        var serializedObject = JsonConvert.SerializeObject(caches, Formatting.Indented);
        RenriRia.CS.PlayerPrefs.SetString("keyConfig", serializedObject);
        RenriRia.CS.PlayerPrefs.Flush();
    }

    public void InMemroySave(List<KeyCode> codes, InputManager.KEYTYPE keyType)
    {
        // Replaces the action's whole list in memory only; nothing is saved until Save or Remove
        // runs.
        caches[keyType] = codes;
    }

    public void Save()
    {
        var serializedObject = JsonConvert.SerializeObject(caches, Formatting.Indented);
        RenriRia.CS.PlayerPrefs.SetString("keyConfig", serializedObject);
        RenriRia.CS.PlayerPrefs.Flush();
    }

    public int GetActionFlag(InputManager.KEYTYPE keyType)
    {
        // Example: enum value 3 gives 8. C# masks an int shift count to its low five bits, so a
        // value of 32 would give 1 again.
        return 1 << (int)keyType;
    }

    public Dictionary<InputManager.KEYTYPE, List<KeyCode>> GetCashes()
    {
        // Returns the live dictionary, not a copy, so changes made by callers act on the bindings
        // directly.
        return caches;
    }
}
