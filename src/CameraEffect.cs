/*
 * Draws one quad textured with mat over the camera's output after each render, in a 0-to-1
 * orthographic screen space. WinDir picks the screen edge the strip sits against and how the
 * texture is turned or mirrored. AnimationEvent fades mat's alpha and then sets WinDir back to
 * None.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {
    public Material mat;
    public WinDirection WinDir;

    private void OnPostRender()
    {
        // Without a material nothing is drawn; this return comes before PushMatrix, so the matrix
        // stack stays balanced.
        if (!mat)
        {
            return;
        }
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();

        switch (WinDir)
        {
            case WinDirection.Self:
                //自己胡牌效果
                float s = Screen.width/4;
                s = s / Screen.height;
                GL.Begin(GL.QUADS);
                GL.TexCoord2(0, 0);
                GL.Vertex3(0, 0, 0);
                GL.TexCoord2(0, 1);
                GL.Vertex3(0, s, 0);
                GL.TexCoord2(1, 1);
                GL.Vertex3(1, s, 0);
                GL.TexCoord2(1, 0);
                GL.Vertex3(1, 0, 0);
                GL.End();
                break;
            case WinDirection.Right:
                //右家胡牌效果
                float r=0.0f,r1;
                r1 = (float)Screen.width / (float)Screen.height;
                // Screens at 16:10 or wider get a strip half the screen height wide, and others a
                // quarter: at 1920x1080, r = 540/1920 = 0.28125 of the width, and at 1024x768, r =
                // 192/1024 = 0.1875.
                if (r1 >= 16.0 / 10.0)
                {
                    r = Screen.height/2;
                }
                else
                {
                    r = Screen.height / 4;
                }
                r = r / Screen.width;
                GL.Begin(GL.QUADS);
                GL.TexCoord2(0, 1);
                GL.Vertex3(1-r, 0, 0);
                GL.TexCoord2(1, 1);
                GL.Vertex3(1-r, 1, 0);
                GL.TexCoord2(1, 0);
                GL.Vertex3(1, 1, 0);
                GL.TexCoord2(0, 0);
                GL.Vertex3(1, 0,0);
                GL.End();
                break;
            case WinDirection.Top:
                //顶家胡牌，上镜像
                float p = Screen.width / 4;
                p = p / Screen.height;
                GL.Begin(GL.QUADS);
                GL.TexCoord2(1, 1);
                GL.Vertex3(0, 1-p, 0);
                GL.TexCoord2(1, 0);
                GL.Vertex3(0, 1, 0);
                GL.TexCoord2(0, 0);
                GL.Vertex3(1, 1, 0);
                GL.TexCoord2(0, 1);
                GL.Vertex3(1, 1-p,0);
                GL.End();
                break;
            case WinDirection.Left:
                //左家胡牌,右镜像
                float w = 0.0f, w1;
                w1 = (float)Screen.width / (float)Screen.height;
                if (w1 >= 16.0 / 10.0)
                {
                    w = Screen.height / 2;
                }else
                {
                    w = Screen.height / 4; 
                }
                w = w / Screen.width;
                GL.Begin(GL.QUADS);
                GL.TexCoord2(1, 0);
                GL.Vertex3(0, 0, 0);
                GL.TexCoord2(0, 0);
                GL.Vertex3(0, 1, 0);
                GL.TexCoord2(0, 1);
                GL.Vertex3(w, 1, 0);
                GL.TexCoord2(1, 1);
                GL.Vertex3(w, 0,0);
                GL.End();
                break;
        }
        GL.PopMatrix();
    
    }

    /// <summary>
    /// None, like any value without a case in OnPostRender, draws no quad, though the material pass
    /// is still set.
    /// </summary>
    public enum WinDirection
    {
        None=0,
        Self=1,
        Right=2,
        Top=3,
        Left=4
    }
}
