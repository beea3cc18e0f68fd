// Stand-in for NGUI's UIPlayTween: plays the tweens of its object, from the beginning when
// resetOnPlay is set.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public bool resetOnPlay;

    public void Play(bool forward)
    {
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
        }
    }
}
