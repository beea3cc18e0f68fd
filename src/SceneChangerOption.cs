/*
 * Plain data holder for a scene change: scene names, an effect name or object, and an eye-catch
 * switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class SceneChangerOption
{
    public String PrevSceneName;
    public String NextSceneName;
    public String EffectName = "Effect228_SceneChangeShort";
    public GameObject EffectObject;
    public Boolean NoEyeCatch;
}
