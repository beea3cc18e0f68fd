using UnityEngine;

/// <summary>
/// The "connecting" indicator shown while a web API request takes long.
/// </summary>
public class NetworkingDialog : MonoAutoSingleton<NetworkingDialog>
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
