using System.Collections;
using UnityEngine;

/// <summary>
/// ムービー再生。ムービーは "Movie/ファイル名" のプレハブで、そのアニメーションが終わるまで画面に出す。
/// スキップできるムービーは画面のタップ(OnClickScreen)で終わる。
/// </summary>
public class MoviePlayerManager : MonoSingleton<MoviePlayerManager>
{
    public GameObject screen;          // ムービーを出す板
    public GameObject homeScreen;      // ホームの背景でループするムービーを出す板

    private GameObject movieObject;
    private GameObject homeMovieObject;
    private bool isSkippable;
    private bool isSkipped;

    /// <summary>再生中か</summary>
    public bool isPlay { get; private set; }

    public static MoviePlayerManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// 一度だけ再生する。skip ならタップで飛ばせる。
    /// </summary>
    public void PlayOneShot(string moviePath, bool skip)
    {
        StartCoroutine(play(moviePath, skip, null));
    }

    /// <summary>
    /// ホームで再生し、終わったら homeMoviePath をホームの背景でループさせる(空ならしない)。
    /// </summary>
    public void PlayForHome(string moviePath, string homeMoviePath)
    {
        StartCoroutine(play(moviePath, true, homeMoviePath));
    }

    public void OnClickScreen()
    {
        // Taps are ignored unless the playing movie is skippable.
        if (isSkippable)
        {
            isSkipped = true;
        }
    }

    private IEnumerator play(string moviePath, bool skip, string homeMoviePath)
    {
        // A second request waits here until the current movie ends, so movies play one after
        // another and never overlap.
        while (isPlay)
        {
            yield return null;
        }
        isPlay = true;
        isSkippable = skip;
        isSkipped = false;
        SoundManager.PauseBGM(true);
        screen.SetActive(true);
        movieObject = createMovie(moviePath, screen);
        Animation anim = movieObject.GetComponent<Animation>();
        // A prefab without an Animation, or one already stopped, ends at once; a tap on a
        // skippable movie ends it on the next frame.
        while (anim != null && anim.isPlaying && !isSkipped)
        {
            yield return null;
        }
        Destroy(movieObject);
        screen.SetActive(false);
        SoundManager.PauseBGM(false);
        if (!string.IsNullOrEmpty(homeMoviePath))
        {
            // Only one home loop exists at a time; a new one replaces the old.
            if (homeMovieObject != null)
            {
                Destroy(homeMovieObject);
            }
            homeMovieObject = createMovie(homeMoviePath, homeScreen);
        }
        // Cleared last, so a waiting request starts only after the home loop is in place.
        isPlay = false;
    }

    private static GameObject createMovie(string moviePath, GameObject parent)
    {
        // The prefab must exist under Resources/Movie/.
        GameObject movie = (GameObject)Instantiate(Resources.Load("Movie/" + moviePath, typeof(GameObject)));
        movie.transform.parent = parent.transform;
        movie.transform.localPosition = Vector3.zero;
        movie.transform.localScale = Vector3.one;
        Animation anim = movie.GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }
        return movie;
    }
}
