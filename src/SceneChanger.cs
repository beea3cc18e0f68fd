using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;

/// <summary>
/// Changes scenes: shows the eye catch, loads the next scene, and ends once the scene's Start
/// has run and every waiting the new scene added has completed.
/// </summary>
public class SceneChanger : MonoImortalSingleton<SceneChanger>
{
    public const string InitialScene = "00_Initialize";

    public SceneChangerState State { get; private set; }

    /// <summary>
    /// Sends once no scene change is running any more (the new scene's Start waits on it).
    /// </summary>
    public IObservable<Unit> OnFinishChangeScene
    {
        get { return Observable.EveryUpdate().Where(_ => State != SceneChangerState.PROCESSING).Select(_ => Unit.Default); }
    }

    // Waitings not completed yet, of the scene change numbered change.
    private int pending;
    private int change;

    /// <summary>
    /// The running scene change waits for waiting to complete (the new scene's managers add
    /// their loading here from their Start).
    /// </summary>
    public void AddSceneChangeWaiting(IObservable<int> waiting)
    {
        int added = change;
        pending++;
        Action done = () =>
        {
            if (added == change)
            {
                pending--;
            }
        };
        waiting.Subscribe(_ => { }, e => done(), done);
    }

    public IObservable<Unit> ChangeScene(string sceneName, SceneChangerOption option = null)
    {
        return changeScene(sceneName, option ?? new SceneChangerOption()).ToObservable();
    }

    /// <summary>
    /// Starts the program again from its first scene.
    /// </summary>
    public void Reboot()
    {
        ChangeScene(InitialScene, new SceneChangerOption { NoEyeCatch = true }).Subscribe();
    }

    private IEnumerator changeScene(string sceneName, SceneChangerOption option)
    {
        while (State == SceneChangerState.PROCESSING)
        {
            yield return null;
        }
        State = SceneChangerState.PROCESSING;
        option.PrevSceneName = SceneManager.GetActiveScene().name;
        option.NextSceneName = sceneName;

        GameObject eyeCatch = null;
        if (!option.NoEyeCatch)
        {
            eyeCatch = option.EffectObject != null ? option.EffectObject : (GameObject)Instantiate(Resources.Load(option.EffectName));
            DontDestroyOnLoad(eyeCatch);
        }

        change++;
        pending = 0;
        SceneManager.LoadScene(sceneName);
        while (SceneManager.GetActiveScene().name != sceneName)
        {
            yield return null;
        }
        // The new scene's Start runs in its first frame and adds its waitings there. From then on
        // the scene may send requests; only the eye catch stays until its waitings complete.
        yield return null;
        State = SceneChangerState.NONE;

        while (pending > 0)
        {
            yield return null;
        }

        if (eyeCatch != null && option.EffectObject == null)
        {
            Destroy(eyeCatch);
        }
    }
}
