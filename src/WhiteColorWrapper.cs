/*
 * Each frame writes color into _FlashColor on the atlas's material, not on a per-sprite material.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class WhiteColorWrapper : MonoBehaviour {
    UIAtlas atlas;
    UISprite sprite;
    int org_depth;
    public  Color color = Color.white;

    bool flip = true;

	void Start () {
        sprite = GetComponent<UISprite>();
        atlas = sprite.atlas;
        org_depth = sprite.depth;
	}

	void Update ()
	{
        // flip is negated before the test, so starting from true the depths run org_depth + 1,
        // org_depth, and so on.
        sprite.depth = (flip = !flip)? org_depth : org_depth + 1;
        if (atlas.spriteMaterial.HasProperty("_FlashColor"))
        {
            atlas.spriteMaterial.SetColor("_FlashColor", color);
        }
    }
}
