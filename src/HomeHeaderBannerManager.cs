/*
 * Runs the home header banner carousel. Start waits until UserData is ready, then reads the gacha
 * and home banner JSON arrays from the timetable. A read that throws contributes no banners. After
 * a short delay, Setup spawns one slide per banner plus a copy of the first one at the end. The
 * copy lets the container scroll past the last slide and jump back without a visible seam. Next
 * and Previous move the container by containerWidth per slide, driven by manual clicks or by the
 * Update timer every few seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

public class HomeHeaderBannerManager : MonoBehaviour
{
    public int bannerWidth = 640;

    public int bannerHeight = 90;

    public int containerWidth = 800;

    public GameObject Prefab;

    public GameObject Container;

    /// <summary>
    /// Banners from both timetable sources, in order: gacha banners first, then home banners.
    /// </summary>
    private List<HeaderBannerData> Banners;
    
    /// <summary>
    /// Index of the slide currently shown, always in 0..number-1 after Animate.
    /// </summary>
    private int current;

    /// <summary>
    /// Count of real banners, not counting the trailing copy of the first slide.
    /// </summary>
    private int number;

    private bool inAnimation;

    public bool Busy
    {
        get
        {
            return inAnimation;
        }
    }

    IEnumerator Start()
    {
        while (Singleton<UserData>.Instance == null || !Singleton<UserData>.Instance.IsReady)
        {
            yield return null;
        }

        Banners = new List<HeaderBannerData>();
        try
        {
            this.AddBanners(Singleton<UserData>.Instance.GetTimeTableContent("gacha_banners"));
        }
        catch
        {
            this.AddBanners("[]");
        }

        try
        {
            this.AddBanners(Singleton<UserData>.Instance.GetTimeTableContent("home_banners"));
        }
        catch
        {
            this.AddBanners("[]");
        }

        // Setup runs only after this delay, so Next and Previous do nothing until then because
        // number is still 0.
        yield return new WaitForSeconds(0.25f);
        this.Setup();
    }

    void AddBanners(string json)
    {
        foreach (var item in JArray.Parse(json))
        {
            string url = string.Empty;
            // With language code "EN" this looks up "image_en_url" and falls back to the generic
            // "image_url" when the entry lacks that key.
            string localize_key = "image_" + I2.Loc.LocalizationManager.CurrentLanguageCode.ToLower() + "_url";
            if (item[localize_key] != null)
            {
                url = item[localize_key].ToString();
            }
            else
            {
                url = item["image_url"].ToString();
            }
            Banners.Add(new HeaderBannerData() { image = url, href = item["href"].ToString() });
        }
    }

    private void Setup()
    {
        int count = 0;
        foreach (var item in Banners)
        {
            this.CreateBanner(count, item);
            count++;
        }
        number = count;

        if (number == 0)
        {
            return;
        }

        // Extra copy of the first banner at index number, used as the landing spot when wrapping
        // forward from the last slide.
        this.CreateBanner(number, Banners[0]);
    }
    
    public void CreateBanner(int i, HeaderBannerData banner)
    {
        var instance = Instantiate(Prefab);
        // Slides become siblings of the prefab, so they share its parent.
        instance.transform.SetParent(Prefab.transform.parent, false);
        var headerBanner = instance.GetComponent<HomeHeaderBanner>();
        var currentBanner = banner;
        // The slide is positioned and activated only in the load callback, so a banner shows once
        // its image has arrived.
        StartCoroutine(DfangUtil.LoadHttpImage(currentBanner.image, headerBanner.Texture, false, () =>
        {
            headerBanner.Setup(i, bannerWidth, bannerHeight, containerWidth, currentBanner);
        }));
    }

    public void Cooldown()
    {
        // Subtracting 10 from the timer delays the next automatic advance by about ten more
        // seconds.
        elapsed -= 10;
    }

    public void Next()
    {
        // Any manual or automatic advance restarts the timer, so the next auto-advance comes about
        // four seconds later.
        elapsed = 0;

        if (inAnimation || number == 0)
        {
            return;
        }
        var into = (current + 1);
        // With 3 banners and current 2, into is 3 and next is 0, so Animate scrolls onto the
        // trailing copy and then resets.
        var next = (into + number) % number;
        this.Animate(next, into);
    }

    public void Previous()
    {
        elapsed = 0;
        if (inAnimation || number == 0)
        {
            return;
        }
        var into = (current - 1);
        // Adding number keeps the index non-negative: from current 0 with 3 banners, into is -1
        // and next is 2.
        var next = (into + number) % number;
        this.Animate(next, into);
    }

    /// <summary>
    /// Here to is the wrapped target index and next is the unwrapped one. When they differ, the
    /// move crosses the wrap point and one of the first two branches handles the seam.
    /// </summary>
    void Animate(int to, int next)
    {
        var isPreAnim = to != next;
        var isForward = to < next;

        current = to;
        if (isPreAnim && isForward)
        {
            Container.transform
                .DOLocalMoveX(next * -containerWidth, 0.3f)
                .OnStart(() =>
                {
                    inAnimation = true;
                })
                .OnComplete(() =>
                {
                    inAnimation = false;
                    // Once the container reaches the copy of slide 0, it snaps back to x = 0,
                    // which looks identical.
                    Container.transform.localPosition = new Vector2(0, Container.transform.localPosition.y);
                });
        }
        else if (isPreAnim && !isForward)
        {
            // For a backward wrap, the container first jumps to the copy of slide 0 at the far
            // end, then slides left to the last real banner.
            Container.transform.localPosition = new Vector2(number * -containerWidth, Container.transform.localPosition.y);
            Container.transform
                .DOLocalMoveX(current * -containerWidth, 0.3f)
                .OnStart(() =>
                {
                    inAnimation = true;
                })
                .OnComplete(() =>
                {
                    inAnimation = false;
                });
        }
        else
        {
            Container.transform
                .DOLocalMoveX(current * -containerWidth, 0.3f)
                .OnStart(() =>
                {
                    inAnimation = true;
                })
                .OnComplete(() =>
                {
                    inAnimation = false;
                });

        }
    }

    /// <summary>
    /// Starting at -3 means the first automatic advance comes about seven seconds after the
    /// component starts.
    /// </summary>
    private float elapsed = -3;

    private void Update()
    {
        elapsed += Time.deltaTime;

        if (elapsed > 4)
        {
            elapsed -= 4;
            Next();
        }
    }
}
