using UnityEngine;

/// <summary>
/// Scrolls the decal texture (_DecalTex) of the material sideways, e.g. the shine on VIP plates.
/// OldSpeed keeps the speed to go back to after scrollSpeed was set to 0 to pause.
/// </summary>
public class UVScroller_DecalTex : MonoBehaviour
{
    public float scrollSpeed = 0.01f;
    public float OldSpeed = 0.01f;
    private float offset = 0f;

    void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        renderer.material.SetTextureOffset("_DecalTex", new Vector2(offset, 0));
    }
}
