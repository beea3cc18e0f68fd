/*
 * Plays the altar's draw effects and calls back when they are done. A single draw plays one clip
 * forward, leaves that clip's state reversed at its end and calls back at once; the next OnEnable
 * sees the negative speed and rewinds the clip at twenty times normal speed. A ten-draw spawns ten
 * light balls 0.1 s apart, each playing a clip picked from a fang's rarity and destroyed after 2
 * s, and calls back after a fixed 2 s.
 */
using UnityEngine;
using Master;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 祭壇
/// </summary>
public class Altar : MonoBehaviour
{

    public Animation Gacha1Anim;

    public GameObject objectLight;

    /// <summary>
    /// アニメーションを巻き戻す
    /// </summary>
    /// <param name="name">巻き戻すアニメーション名</param>
    /// <param name="speed">巻き戻し速度</param>
    private System.Collections.IEnumerator Rewind(string name, float speed)
    {
        // A negative speed plays the clip backwards from its current time, and the speed is set
        // back to 1 once playback stops.
        Gacha1Anim[name].speed = speed;
        Gacha1Anim.Play(name);
        while (Gacha1Anim.isPlaying)
        {
            yield return null;
        }
        Gacha1Anim[name].speed = 1;
    }

    /// <summary>
    /// アニメが可能な状態になった時に呼ばれる
    /// </summary>
    public void OnEnable()
    {

        // 反転済み表示のときはもとに戻す
        if (Gacha1Anim["NewAnimationGacha1"].speed < 0)
        {
            // A previous single draw leaves the speed at -1; -20 plays the clip back to its start
            // twenty times faster than normal.
            StartCoroutine(Rewind("NewAnimationGacha1", -20));
        }
    }

    /// <summary>
    /// アニメーション開始
    /// </summary>
    public void PlayAnim(AltarAnimType animType, List<MonsterFang> fangs, Action cb)
    {
        switch (animType)
        {
            case AltarAnimType.Gacha1:

                StartCoroutine(PlayGacha1(cb));
                break;

            case AltarAnimType.Gacha10:

                // Delays run 0.0, 0.1, … 0.9 s, so fangs must hold at least ten entries, and a
                // null entry still spawns a ball.
                float totalTime = 0.0f;
                for (int i = 0; i < 10; i++)
                {
                    SetLightBall(totalTime, fangs[i]);
                    totalTime += 0.1f;
                }

                // The callback does not wait for the balls: at 2 s the last ball, spawned at 0.9
                // s, stays alive until 2.9 s.
                StartCoroutine(waitSpecificTime(2.0f, cb));
                break;

            default:
                throw new Exception("UnExpted anim type" + animType);
        }
    }

    /// <summary>
    /// 特定時間後に関数を呼ぶ
    /// </summary>
    /// <param name="wait">待機時間</param>
    /// <param name="cb">ターゲットのアクション</param>
    private IEnumerator waitSpecificTime(float wait, Action cb)
    {
        yield return new WaitForSeconds(wait);
        cb();
    }

    /// <summary>
    /// ガチャ１の演出を開始する
    /// </summary>
    /// <param name="cb">サーバ通信コールバック</param>
    private IEnumerator PlayGacha1(Action cb)
    {
        // 通常再生
        Gacha1Anim.Play("NewAnimationGacha1");
        while (Gacha1Anim.isPlaying)
        {
            yield return null;
        }

        // リバース再生で表示
        Gacha1Anim["NewAnimationGacha1"].time = Gacha1Anim["NewAnimationGacha1"].length - 0.01f;
        // The clip is not replayed here; the reversed time and speed stay on the state so that the
        // next OnEnable triggers Rewind.
        Gacha1Anim["NewAnimationGacha1"].speed = -1;

        cb();
    }

    /// <summary>
    /// 光球を表示
    /// </summary>
    /// <param name="wait">待機時間</param>
    /// <param name="fang">光球の種類を決める牙</param>
    private void SetLightBall(float wait, MonsterFang fang)
    {
        StartCoroutine(makeLightBall(wait, fang));
    }

    /// <summary>
    /// 光球を生成する
    /// </summary>
    /// <param name="wait">生成までに要する時間</param>
    /// <param name="fang">牙</param>
    private IEnumerator makeLightBall(float wait, MonsterFang fang)
    {
        // 待機
        yield return new WaitForSeconds(wait);

        // 光球を生成する
        GameObject go = Instantiate(objectLight) as GameObject;
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        if (fang == null)
        {
            go.GetComponent<Animation>().Play("AnimationGacha10Spehre2");
        }
        else
        {
            // Integer division pairs rarities: rarity 1 or 2 picks clip 1, 3 or 4 picks clip 2,
            // and 5 or 6 picks clip 3.
            int index = (fang.Rarity - 1) / 2 + 1;
            go.GetComponent<Animation>().Play("AnimationGacha10Spehre" + index);
        }
        // The ball is destroyed 2 s after it spawns, whatever the clip length.
        Destroy(go, 2.0f);
    }
}
