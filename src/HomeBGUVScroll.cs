/*
 * Scrolls a texture's UV offset each frame by per-second horizontal and vertical speeds, wrapping
 * both offsets so the texture tiles endlessly.
 */
using UnityEngine;

public class HomeBGUVScroll : MonoBehaviour
{
    private UITexture texture;
    public float scrollSpeed;
    public float scrollSpeedV;

    void Start()
    {
        this.texture = GetComponent<UITexture>();
    }

    void Update()
    {
        var currentRect = this.texture.uvRect;

        // Mathf.Repeat keeps the offset in [0, 1): 0.95 plus a step of 0.1 becomes 0.05 rather
        // than growing without bound.
        currentRect.x = Mathf.Repeat(currentRect.x + Time.deltaTime * this.scrollSpeed, 1f);
        currentRect.y = Mathf.Repeat(currentRect.y + Time.deltaTime * this.scrollSpeedV, 1f);
        this.texture.uvRect = currentRect;
    }
}
