/*
 * Waits until user data exists and reports ready, then hides the HelHeim sprite, which stays as
 * placed in the scene until then.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using RenriRia.CS;

public class TrophyDispManager : MonoBehaviour {

	public UISprite spriteHelHeim;

    IEnumerator Start()
    {
        // 準備出来るまで待機
        while (UserData.Instance == null || !UserData.Instance.IsReady) yield return 0;
        // とりあえず押せないようにしておく
         spriteHelHeim.gameObject.SetActive(false);
    }
}
