/*
 * Applies mahjong tile faces to scene objects by setting a colour texture and a normal map on each
 * object's renderer material. Every overload ends in Draw(MaJiang, GameObject, Dictionary), which
 * builds texture keys from the tile's suite and number. The collection overloads first check that
 * the object count matches the tile count, then pair objects with tiles in the collection's
 * enumeration order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 麻将创建工具，输入麻将数值，将创建好的麻将模型创建到指定的父对象上
/// </summary>
public class MJCreater {
    /// <summary>
    /// 麻将绘制方法，指定GameObject、麻将的值与材质，绘制麻将
    /// </summary>
    /// <param name="mjnum">麻将值0x00至0x48</param>
    /// <param name="go">待创建的麻将父对象</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    public static void Draw(int mjnum, GameObject go, Dictionary<string, Texture> texture_MaJiang) {
        // The int is cast to a byte and split into nibbles, so 0x23 gives suite 0x20 and number 3.
        MaJiang mj = new MaJiang(mjnum);
        Draw(mj, go, texture_MaJiang);
    }

    /// <summary>
    /// 麻将绘制方法，指定GameObject、麻将的花色与数值，绘制麻将
    /// </summary>
    /// <param name="num">麻将数值0x0至0x8</param>
    /// <param name="suite">麻将花色</param>
    /// <param name="go">待创建的麻将父对象</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    public static void Draw(int num, int suite, GameObject go, Dictionary<string, Texture> texture_MaJiang) {
        // The initializer overwrites the suite and number set by the constructor, so the texture
        // key uses the suite exactly as passed, for example suite 32 and num 3 give "32_3".
        MaJiang mj = new MaJiang(17) { Num = num, Suite = suite };
        Draw(mj, go, texture_MaJiang);
    }

    /// <summary>
    /// 麻将绘制方法，指定GameObject、麻将的花色与数值，绘制麻将
    /// </summary>
    /// <param name="num">麻将数值0x0至0x8</param>
    /// <param name="suite">MaJiangSuite.wan,MaJiangSuite.bing,MaJiangSuite.tiao,MaJiangSuite.feng,MaJiangSuite.jian</param>
    /// <param name="go">待创建的麻将父对象</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    public static void Draw(int num, MaJiangSuite suite, GameObject go, Dictionary<string, Texture> texture_MaJiang) {
        // The enum is converted to its number, so the texture key holds that number and not the
        // member name.
        Draw(num, (int)suite, go, texture_MaJiang);
    }

    /// <summary>
    /// 指定麻将集合，素材对象集合，绘制麻将
    /// </summary>
    /// <param name="golist">素材绘制对象集合</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    /// <param name="mjnumarr">待绘制的麻将集合</param>
    public static void Draw(ICollection<GameObject> golist, Dictionary<string, Texture> texture_MaJiang, params int[] mjnumarr) {
        // On a count mismatch the method throws before any object is changed.
        if (golist.Count != mjnumarr.Length) {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
        // The index i advances with the foreach, so the i-th tile goes to whichever object the
        // collection yields i-th.
        int i = 0;
        foreach (var go in golist) {
            Draw(mjnumarr[i], go, texture_MaJiang);
            i++;
        }
    }

    /// <summary>
    /// 指定麻将集合，素材对象集合，绘制麻将
    /// </summary>
    /// <param name="golist">素材绘制对象集合</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    /// <param name="mjs">待绘制的麻将集合</param>
    public static void Draw(ICollection<GameObject> golist, Dictionary<string, Texture> texture_MaJiang, params MaJiang[] mjs) {
        if (golist.Count != mjs.Length) {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
        int i = 0;
        foreach (var go in golist) {
            Draw(mjs[i], go, texture_MaJiang);
            i++;
        }
    }

    /// <summary>
    /// 指定麻将集合，素材对象集合，绘制麻将
    /// </summary>
    /// <param name="golist">素材绘制对象集合</param>
    /// <param name="mjs">待绘制的麻将集合</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    public static void Draw(ICollection<GameObject> golist, List<MaJiang> mjs, Dictionary<string, Texture> texture_MaJiang) {
        if (golist.Count != mjs.Count) {
            throw new Exception("场景对象数量与牌值数量不符！");
        }
        int i = 0;
        foreach (var go in golist) {
            Draw(mjs[i], go, texture_MaJiang);
            i++;
        }
    }

    /// <summary>
    /// 麻将绘制方法，指定GameObject、麻将对象、与材质，绘制麻将
    /// </summary>
    /// <param name="mj">麻将实例（麻将花色与麻将数值）</param>
    /// <param name="go">待创建的麻将父对象</param>
    /// <param name="texture_MaJiang">麻将材质</param>
    public static void Draw(MaJiang mj, GameObject go, Dictionary<string, Texture> texture_MaJiang) {
        // isOpen records whether this call activated the object, so only objects that were
        // inactive are switched off again at the end.
        bool isOpen = false;
        if (!go.active) {
            go.active = isOpen = true;
        }
        // Keys have the form "<suite>_<num>" with the normal map under the same key plus "_n", for
        // example tile 0x23 uses "32_3" and "32_3_n". A missing key throws KeyNotFoundException
        // after activation, which leaves an object that was inactive still active.
        Texture texture = texture_MaJiang[mj.Suite.ToString() + "_" + mj.Num.ToString()];
        Texture textureNormal = texture_MaJiang[mj.Suite.ToString() + "_" + mj.Num.ToString() + "_n"];
        // Reading .material gives this renderer its own material instance, so the textures change
        // only this object.
        go.GetComponent<MeshRenderer>().material.SetTexture("_MjTex", texture);
        go.GetComponent<MeshRenderer>().material.SetTexture("_BumpMap", textureNormal);
        if (isOpen) {
            go.SetActive(false);
        }
    }
}
