/*
 * Lays out the letters string as one UILabel clone per character, spaced 25 units apart with
 * narrower steps after "i" and ".", and loops a staggered jump of each letter.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class TextAnimationManager : MonoBehaviour
{
    /// <summary>
    /// 文字を並べる親オブジェクト
    /// </summary>
    public GameObject container;

    /// <summary>
    /// 1文字分のプレハブ
    /// </summary>
    public GameObject baseLetterPrefab;

    /// <summary>
    /// テキスト
    /// </summary>
    public string letters;

    // テキスト1文字表示間隔
    private float letterDiff = 25.0f;

    private List<string> shortLetter = new List<string>
    {
        "i",
    };

    void Start()
    {
        var sequence = DOTween.Sequence();
        // Starts one step to the left so the first letter sits at x 0. Example "Hi.": H at 0, i at
        // 21 (next step 18), "." at 35.
        var offset = -letterDiff;
        for (var i = 0; i < letters.Length; i++)
        {
            var letterObj = (GameObject)Instantiate(baseLetterPrefab, container.transform);
            if(shortLetter.Contains(letters[i].ToString()))
            {
                letterObj.transform.localPosition = new Vector3(offset + letterDiff - 4, letterObj.transform.localPosition.y, 1);
                offset = offset + letterDiff - 7;
            }
            else if(letters[i] == '.')
            {
                letterObj.transform.localPosition = new Vector3(offset + letterDiff - 8, letterObj.transform.localPosition.y, 1);
                offset = offset + letterDiff - 12;
            }
            else
            {
                letterObj.transform.localPosition = new Vector3(offset + letterDiff, letterObj.transform.localPosition.y, 1);
                offset += letterDiff;
            }
            var baseLetter = letterObj.GetComponent<UILabel>();
            baseLetter.text = letters[i].ToString();

            var innerSeq = DOTween.Sequence();
            // Letter i waits 0.2·i seconds, jumps 25 up in place over 0.4 s, then pauses 1.5 s;
            // the letters are joined in parallel, so one loop lasts 0.2·(n−1)+1.9 s.
            innerSeq.AppendInterval( 0.2f * i);
            innerSeq.Append(letterObj.transform.DOLocalJump(letterObj.transform.localPosition, 25.0f, 0, 0.4f).SetEase(Ease.OutSine));
            innerSeq.AppendInterval(1.5f);
            sequence.Join(innerSeq);

        }
        sequence.SetLoops(-1);
        // The prefab is hidden only after cloning, so the clones stay active.
        baseLetterPrefab.gameObject.SetActive(false);
    }
}
