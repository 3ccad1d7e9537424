/*
 * Loads asset bundles for four groups, MaJiangRes, DouDiZhuRes, CoomonRes and LoadingRes, each
 * following the IResLoader shape of a coroutine Load, a LoadingProgress fraction and a Dispose.
 * Loaded bundles are kept in static ResIndexers fields, so all instances of a loader share them
 * and whichever Load or Dispose ran last decides what they hold. Only DouDiZhuRes reads files: it
 * fetches its bundles one after another from a local file URL, yielding download progress each
 * frame. The other three Load coroutines only raise their GlobalClass ready flag and yield once.
 */
using System.Collections;
using UnityEngine;
public class AssetsLoader
{

    /// <summary>
    /// 麻将资源
    /// </summary>
    public class MaJiangRes : IResLoader
    {
        private float AllResourcesDone = 0;
        private WWW data;
        /// <summary>
        /// Static, so these references are shared by every MaJiangRes instance and read from
        /// outside as AssetsLoader.MaJiangRes.sound and so on; nothing in this Load assigns them.
        /// </summary>
        public static ResIndexers sound, prefab, spare1, spare2, loadTextue, materials, images, guiskin, fonts, animations;

        public IEnumerator Load()
        {
            int index = 1;

            GlobalClass.LoadMaJiangRes = true;
            // The flag is set before the first yield, so it is already true after the caller's
            // first MoveNext; index is 1, so the single yielded value is a boxed true and the
            // coroutine then ends.
            yield return index != 0;
        }

        public void Dispose()
        {
            this.data = null;
            AssetsLoader.MaJiangRes.sound = null;
            AssetsLoader.MaJiangRes.prefab = null;
            AssetsLoader.MaJiangRes.spare1 = null;
            AssetsLoader.MaJiangRes.spare2 = null;
            AssetsLoader.MaJiangRes.loadTextue = null;
            AssetsLoader.MaJiangRes.materials = null;
            AssetsLoader.MaJiangRes.images = null;
            AssetsLoader.MaJiangRes.guiskin = null;
            AssetsLoader.MaJiangRes.fonts = null;
            AssetsLoader.MaJiangRes.animations = null;
        }

        public float LoadingProgress
        {
            get
            {
                // Divides by 8, but this Load never increments AllResourcesDone, so the value
                // stays 0.
                return (float)AllResourcesDone / 8f;
            }
        }

        private string ResourcesPath
        {
            get
            {
                return "file://" + Application.dataPath + "/../Raw/AssetsBundle/MaJiang/";
            }
        }
    }

    /// <summary>
    /// 斗地主资源
    /// </summary>
    public class DouDiZhuRes : IResLoader
    {
        private float AllResourcesDone = 0;
        private WWW data;

        public static ResIndexers Sounds, Prefabs, Images, Materials, Animations, GUIskin;

        /// <summary>
        /// Loads six bundles strictly in sequence through the one data field; each while loop
        /// yields the WWW progress, 0 to 1, once per frame until the file is read, then wraps its
        /// assetBundle in a ResIndexers and counts one step.
        /// </summary>
        public IEnumerator Load()
        {
            //加载Sounds  
            data = new WWW(this.ResourcesPath + "Sounds.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Sounds = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            //加载Prefabs  
            data = new WWW(this.ResourcesPath + "Prefabs.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Prefabs = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            //加载Materials 
            data = new WWW(this.ResourcesPath + "Materials.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Materials = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            //加载Images 
            data = new WWW(this.ResourcesPath + "Images.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Images = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            //加载Animations  
            data = new WWW(this.ResourcesPath + "Animations.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            Animations = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            // Counts a step that loads no bundle; with this and the one after GUIskin, the counter
            // reaches 8 after six bundles, so LoadingProgress ends at 8 / 8 = 1.
            AllResourcesDone++;

            //加载GUIskin  
            data = new WWW(this.ResourcesPath + "guiskin.u3d");
            while (!data.isDone)
            {
                yield return data.progress;
            }
            GUIskin = new ResIndexers(data.assetBundle);
            AllResourcesDone++;

            AllResourcesDone++;

            // Set only after every bundle has loaded, so callers can poll it instead of the
            // coroutine.
            GlobalClass.LoadDdzRes = true;
            data = null;
        }

        public float LoadingProgress
        {
            get
            {
                // After Sounds, Prefabs and Materials the counter is 3, giving 3 / 8 = 0.375.
                return (float)AllResourcesDone / 8f;
            }
        }

        public void Dispose()
        {
            // Drops five static references; GUIskin keeps its value.
            Sounds = null;
            Prefabs = null;
            Images = null;
            Materials = null;
            Animations = null;
        }

        private string ResourcesPath
        {
            get
            {
                return "file://" + Application.dataPath + "/../Raw/AssetsBundle/DDZ/";
            }
        }
    }


    /// <summary>
    /// 公共资源
    /// </summary>
    public class CoomonRes : IResLoader
    {
        private float AllResourcesDone = 0;
        private WWW data;

        public static ResIndexers prefab, images, Materials, GUISkin, Spare1, loadTextue;

        public IEnumerator Load()
        {

            int index = 1;

            // Like MaJiangRes, sets the ready flag without loading anything and yields a single
            // true.
            GlobalClass.LoadCommonRes = true;
            yield return index != 0;
        }

        public void Dispose()
        {
            prefab = null;
            images = null;
            Materials = null;
            GUISkin = null;
        }

        public float LoadingProgress
        {
            get
            {
                return (float)AllResourcesDone / 6f;
            }
        }

        private string ResourcesPath
        {
            get
            {
                return "file://" + Application.dataPath + "/../Raw/AssetsBundle/Common/";
            }
        }
    }


    /// <summary>
    /// 登录资源
    /// </summary>
    public class LoadingRes : IResLoader
    {
        private float AllResourcesDone = 0;
        private WWW data;

        public static ResIndexers Fonts, images, GUIskin, Sounds,Ring;

        public IEnumerator Load()
        {
            int index = 1;
            // Same single-step pattern: the login flag is set on the first MoveNext.
            GlobalClass.LoadLoginRes = true;
             yield return index != 0;
        }

        public void Dispose()
        {
            images = null;
            GUIskin = null;
            Sounds = null;
            Fonts = null;
        }

        public float LoadingProgress
        {
            get
            {
                return (float)AllResourcesDone / 4f;
            }
        }

        private string ResourcesPath
        {
            get
            {
                return "file://" + Application.dataPath + "/../Raw/AssetsBundle/Login/";
            }
        }
    }
}
