/*
 * When the app pauses and the stamina-full notification setting is on, which it is by default,
 * this works out the seconds until stamina is full and logs them.
 */
using UnityEngine;
using RenriRia.CS;

public class RecoveryStaminaNotification : MonoBehaviour {

    void OnApplicationPause(bool pauseStatus) {
        if (!CheckNotification()) {
            return;
        }

        if (pauseStatus) {
            SetNotification();
        }

    }
    //スタミナ回復通知を有効にしているかチェック
    public bool CheckNotification() {
        if (!RenriRia.CS.PlayerPrefs.GetBool("notification_staminamax", true)) {
            return false;
        }
        return true;
    }

    public void SetNotification() {
        int seconds = Singleton<UserData>.Instance.StaminaRestSeconds;
        // With max 50, now 47 and 120 rest seconds, d is 2, giving 120 + 2 × 600 = 1320.
        int d = Singleton<UserData>.Instance.StaminaMax - Singleton<UserData>.Instance.StaminaNow - 1;
        if (d > 0) {
            seconds += d * Configure.GetInt("Home.RegainStaminaPerSec", 600);
        }
        if (seconds > 0) {
            Debug.Log("回復まで" + seconds + "秒");
        }
    }
}
