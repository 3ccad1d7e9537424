using UnityEngine;

/// <summary>
/// Table settings and fixed values. The sound and display settings are loaded and saved by Main
/// (SaveGameSetting / SetGameSetting); the colors mark tiles on the table.
/// </summary>
public class ConstString
{
    // 声音设置 (0 to 1)
    public static float Bgvolume = 1f;
    public static float Effectvolume = 1f;
    public static bool HumanSound = true;
    public static bool IsAllSound = true;

    // 显示设置
    public static ShowQualityEnum ShowQuality = ShowQualityEnum.Good;
    public static bool ThreeDhand = true;

    // 麻将颜色
    public static readonly Color MjNormalColor = new Color(1f, 1f, 1f, 1f);   //普通
    public static readonly Color LanPaiColor = new Color(1f, 0.85f, 0.3f, 1f); //拦牌提示
    public static readonly Color KouTingColor = new Color(0.6f, 0.6f, 0.6f, 1f); //扣听
    public static readonly Color SameMjColor = new Color(0.5f, 0.9f, 1f, 1f);  //相同的牌
    public static readonly Color NearMjColor = new Color(0.7f, 1f, 0.6f, 1f);  //相邻的牌
    public static readonly float MjNormalEmission = 0f;

    // 骨牌大小
    public static readonly Vector3 Scale = new Vector3(1f, 1f, 1f);
}
