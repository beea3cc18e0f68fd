/*
 * Starts or stops this object's Animation according to a saved play flag; the object name comes
 * from the animation parameter component.
 */
using UnityEngine;

public class MapBGObjectAnimation : MapBGObjectBase
{
    public override void LoadedInitialize()
    {

        var paramClass = this.GetComponent<MapBGObject.MapBGObjectParamAnimation>();
        this.objectName = paramClass.objectName;
    }

    public override void Modification(bool onLoadFlag)
    {
        var animation = this.GetComponent<UnityEngine.Animation>();
        // Without an Animation component it returns before isInitialized is set.
        if (animation == null)
        {
            return;
        }

        if (this.LoadIsAnim())
        {
            if (this.LoadedIsAnim)
            {
                animation.Play();
            }
            else
            {
                animation.Stop();
            }
        }

        this.isInitialized = true;
    }

}
