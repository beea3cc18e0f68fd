/*
 * Drives one slide of the header carousel. The manager calls Setup after the slide's image loads,
 * which shows the slide and places it at index times containerWidth. Arrow clicks forward to the
 * manager. A body click opens the banner link in a web view, unless the carousel is animating.
 */
using UnityEngine;
using DG.Tweening;

public class HomeHeaderBanner : MonoBehaviour
{
    public UITexture Texture;

    public HomeHeaderBannerManager Manager;

    private HeaderBannerData Data;

    public void Setup(int index, int width, int height, int containerWidth, HeaderBannerData data)
    {
        gameObject.SetActive(true);

        Data = data;

        Texture.width = width;
        Texture.height = height;
        // Index 2 with a containerWidth of 800 puts the slide at x = 1600 inside the scrolling
        // container.
        transform.localPosition = new Vector3(index * containerWidth, 0);
    }
    
    public void ClickNext()
    {
        Manager.Next();
    }
    
    public void ClickPrev()
    {
        Manager.Previous();
    }

    public void OnClick()
    {
        if (Manager.Busy)
        {
            return;
        }

        if (string.IsNullOrEmpty(Data.href))
        {
            Debug.LogWarning("Header without href : " + Data);
        }
        else
        {
            MonoSingleton<HomeManager>.instance.OpenWebView(Data.href, StringManager.T("System:PORTAL_INFORMATION"), StringManager.T("Fairy:OPEN_HEADER_BANNER"));
        }

        // Pushes the manager's auto-advance timer back so the carousel does not slide away right
        // after a click.
        Manager.Cooldown();
    }
}
