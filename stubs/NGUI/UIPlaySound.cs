// Stand-in for NGUI's UIPlaySound: plays its clip at its volume when the object is clicked.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    [SerializeField] AudioClip audioClip;
    public float volume = 1f;

    void OnClick()
    {
        if (!enabled || audioClip == null) return;
        AudioSource source = NGUITools.Existing<AudioSource>(gameObject);
        if (source == null) source = gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(audioClip, volume);
    }
}
