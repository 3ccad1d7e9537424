// The scenes' root objects, as the Unity editor would have laid them out. No scene files exist:
// each scene is the root component the code names, on an object of its own, plus what that
// component takes from its own object.
using UnityEngine;

public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "Hall":
                // The agree box is ticked in the scene, as LoginClass.IsAgree starts true.
                GameObject.Find("Checkbox").GetComponent<UIToggle>().startsActive = true;
                GameObject hall = new GameObject("Hall");
                hall.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
                hall.AddComponent<Hall>();
                break;
            case "YbmjRoom":
                new GameObject("YbmjRoom").AddComponent<YBMJRoom>();
                break;
            case "MJ_Loading":
                new GameObject("MJ_Loading").AddComponent<MiddleScence>();
                break;
            case "YBMJMain":
                new GameObject("YBMJMain").AddComponent<Main>();
                break;
            default:
                Debug.Log("no such scene: " + name);
                break;
        }
    }
}
