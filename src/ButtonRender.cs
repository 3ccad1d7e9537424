using UnityEngine;

/// <summary>
/// Shows one cell of a button sprite sheet that has four columns, with imageBlockRows rows, by
/// changing the material's tiling and offset.
/// </summary>
public class ButtonRender : MonoBehaviour
{
    public int imageBlockRows = 1;
    public int currentRowIndex = 0;
    public int currentButton = 0;

    private Vector2 tiling;
    private float offsetY;

    /// <summary>
    /// 绘制按扭
    /// </summary>
    /// <param name='offset'>
    /// 按钮在贴图上的偏移
    /// </param>
    public void RenderBtn(Vector2 offset)
    {
        
        // Accessing renderer.material makes a per-object material instance, so each button's
        // offset is independent.
        this.renderer.material.SetTextureScale("_MainTex", this.tiling);
        this.renderer.material.SetTextureOffset("_MainTex", offset);
    }

    // Use this for initialization
    void Start()
    {
        
        if (this.gameObject == null)
            return;

        // Each cell covers 1/4 of the width and 1/rows of the height. For example, 2 rows with row
        // index 1 gives a tiling of (0.25, 0.5) and offsetY = 0.5.
        tiling = new Vector2((float)1 / 4, (float)1 / imageBlockRows);

        offsetY = (float)currentRowIndex / imageBlockRows;

        // The x offset steps by 1/4 per button. Button 3, for example, gives an x offset of 0.75.
        RenderBtn(new Vector2((float)currentButton / 4, offsetY));
    }
    /// <summary>
    /// 提供外部访问，始终是当前按钮
    /// </summary>
    public void RenderBtn()
    {

        RenderBtn(new Vector2((float)currentButton / 4, offsetY));
    }

    /// <summary>
    /// 设置需要显示在行号
    /// </summary>
    [HideInInspector]
    public int CurrentRowIndex
    {
        set
        {
            this.currentRowIndex = value;

            // imageBlockRows must be non-zero; zero makes the offset infinite or NaN.
            offsetY = (float)currentRowIndex / imageBlockRows;

            RenderBtn(new Vector2((float)this.currentButton / 4, offsetY));
        }
    }
    /// <summary>
    /// 设置当前显示的按钮
    /// </summary>
    [HideInInspector]
    public int CurrentButton
    {
        set
        {
            this.currentButton = value;
            RenderBtn(new Vector2((float)currentButton / 4, offsetY));
        }
    }

    /// <summary>
    /// 觅取按钮偏移级别
    /// </summary>
    public float OffsetY
    {
        get
        {
            return this.offsetY;
        }
    }
}
