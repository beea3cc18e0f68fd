/*
 * Presentation commands, each tagged with a message code, that a GameManager runs through Execute.
 * Each reads its inputs from Data: a position from Data.fromPosition and a per-command parameter
 * object from Data.obj. They spawn map or screen effects, play sound effects, queue messages and
 * pause message processing through MessageWait. CallbackCommand runs caller-supplied code and
 * waits for however long that code returns.
 */
using UnityEngine;
using System;

namespace GameManagerCommandPresentation
{
    [MessageCode("P144")]
    public class StrongAttack : Command
    {
        public StrongAttack () { }
        public override void Execute (GameManager gm)
        {
            // The effect name and the 0.3 second wait are fixed, so every strong attack looks and
            // times the same at the attacker's position.
            MonoSingleton < GameEffectCreator > .instance.CreateEffectOnMapRoot("41_EffectStrongAttack", Data.fromPosition.x, Data.fromPosition.y);
            SoundManager.PlaySE("criticalHit");
            gm.MessageWait(0.3f);
        }
    }
    
    [MessageCode("P152")]
    public class ShowEffect : Command
    {
        public ShowEffect () { }
        public override void Execute (GameManager gm)
        {
            ShowEffectParam param = this.Data.obj as ShowEffectParam;
            if (param.EffectName != null) {
                MonoSingleton < GameEffectCreator > .instance.CreateEffectOnMapRoot(param.EffectName, Data.fromPosition.x, Data.fromPosition.y);
            }
            if (param.SoundName != null) {
                SoundManager.PlaySE(param.SoundName);
            }
            if (param.Message != null) {
                gm.AddMessage(param.Message);
            }
            // A zero or negative Delay adds no wait, so the next message follows at once.
            if (param.Delay > 0.0000f) {
                gm.MessageWait(param.Delay);
            }
        }
    }

    [MessageCode("P199")]
    public class FlashScreenEffect : Command
    {
        public FlashScreenEffect()
        {
        }

        public override void Execute(GameManager gm)
        {
            FlashScreenParam param = this.Data.obj as FlashScreenParam;

            if (param.EffectName != null)
            {
                // The flash parent is looked up by its full path in the UI hierarchy; if it is
                // missing, only the particle effect is skipped and the sound, wait and flash still
                // run.
                GameObject obj = GameObject.Find("UI Root (2D) Game/Camera/Anchor(02_Center)/Panel(01_Game)/EffectRoot/EffectFlash");

                if (obj)
                {
                    MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent(param.EffectName, obj, Vector3.one);
                }
            }

            if (param.SoundName != null)
            {
                SoundManager.PlaySE(param.SoundName);
            }

            // The wait is requested before the flash starts, and both are issued within the same
            // Execute call.
            if (param.Delay > 0.0000f)
            {
                gm.MessageWait(param.Delay);
            }

            if (FlashScreen.Instance != null)
            {
                FlashScreen.Instance.Flash(param.RGBA, param.Frame);
            }
        }
    }

    [MessageCode("P160")]
    public class CallbackCommand : Command
    {
        public CallbackCommand () { }
        public override void Execute (GameManager gm)
        {
            // Any Data.obj that is not a Func<float> makes the command do nothing; the callback's
            // return value is the delay in seconds, and zero or less means no wait.
            Func<float> callback = Data.obj as Func<float>;
            if (callback != null){
	            float delay = callback();
	            if (delay > 0.0000f){
	                gm.MessageWait(delay);
	            }
	        }
        }
    }
}
