using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml;
using UnityEngine;

/// <summary>
/// Static helpers shared by the hall, the rooms and the table: logging, child lookup, host lookup,
/// the game configs (experience levels, quick chat), hand skins and small IMGUI drawing helpers.
/// </summary>
public class Common
{
    [DllImport("user32.dll")]
    private static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

    private static Texture2D[] maskTextures = new Texture2D[2];

    public static void Log(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Searches the whole hierarchy under parent, depth first, for the first object with that
    /// name. Last, Transform.Find is asked for a direct child of that name (null when there is
    /// none).
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        GameObject found = FindInChildren(parent.transform, name);
        if (found != null)
        {
            return found;
        }
        Transform child = parent.transform.Find(name);
        return child == null ? null : child.gameObject;
    }

    private static GameObject FindInChildren(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindInChildren(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the IP address to connect to for a host name or URL. An IP address is returned as
    /// it is. A host listed under Config/Hosts in Config.xml gets the address given there, so the
    /// fixed host names of the client are never looked up; any other name is asked of DNS.
    /// </summary>
    public static string GetHostByUrl(string url)
    {
        string host = url.Trim();
        if (host.Contains("://"))
        {
            host = new Uri(host).Host;
        }
        IPAddress address;
        if (IPAddress.TryParse(host, out address))
        {
            return host;
        }
        string mapped = Config.GetInstance().GetNodeValue("Config/Hosts/Host[@name='" + host + "']");
        if (mapped != string.Empty)
        {
            return mapped;
        }
        foreach (IPAddress ip in Dns.GetHostAddresses(host))
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return ip.ToString();
            }
        }
        return host;
    }

    /// <summary>
    /// Makes a 3D button (ButtonAction) clickable with the given callback, or not clickable.
    /// The ButtonAction is added when the object has none.
    /// </summary>
    public static void SetButtonEnable(GameObject button, ButtonAction.BtnEvents onClicked, bool enable)
    {
        ButtonAction action = button.GetComponent<ButtonAction>();
        if (action == null)
        {
            action = button.AddComponent<ButtonAction>();
        }
        action.OnClicked = enable ? onClicked : null;
    }

    /// <summary>
    /// The server counts 神奇币 in tenths; 125 shows as 12.5.
    /// </summary>
    public static float SQChu10(int value)
    {
        return value / 10f;
    }

    /// <summary>
    /// Creates a hand model for a sex (true = man). The shop shows its own models, which carry the
    /// choose_man/choose_girl clips; the table models get their clips added by Main.
    /// </summary>
    public static GameObject CreateHand(bool sex, Vector3 position, Quaternion rotation, bool isShop)
    {
        string path = isShop ? "Common/Prefab/Shop/" : "Common/Prefab/";
        path += sex ? "boy_righthand" : "girl_righthand";
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), position, rotation);
    }

    /// <summary>
    /// Level number (1 to 10) for an experience value in a game, 0 when the game has no level
    /// config.
    /// </summary>
    public static int GetExperienceLevel(int gameId, int experience)
    {
        int level = 0;
        int nextExperience = 0;
        GetExperienceLevelHelp(gameId, experience, ref level, ref nextExperience);
        return level;
    }

    public static string GetExperienceLevelHelp(int gameId, int experience)
    {
        int level = 0;
        int nextExperience = 0;
        return GetExperienceLevelHelp(gameId, experience, ref level, ref nextExperience);
    }

    /// <summary>
    /// Returns the level name ("一级"...) and gives the level number and the experience needed for
    /// the next level (at the top level, that level's own experience). A game without level config
    /// gives an empty name and 0, 0.
    /// </summary>
    public static string GetExperienceLevelHelp(int gameId, int experience, ref int level, ref int nextExperience)
    {
        List<ExperienceLevel> levels;
        if (!GlobalClass.GameLevelConfig.TryGetValue(gameId.ToString(), out levels) || levels.Count == 0)
        {
            level = 0;
            nextExperience = 0;
            return string.Empty;
        }
        ExperienceLevel current = levels[0];
        ExperienceLevel next = null;
        foreach (ExperienceLevel item in levels)
        {
            if (experience >= item.Experience)
            {
                current = item;
            }
            else
            {
                next = item;
                break;
            }
        }
        level = current.Level;
        nextExperience = next != null ? next.Experience : current.Experience;
        return current.LevelName;
    }

    /// <summary>
    /// Fills GlobalClass.GameLevelConfig from Config/GameLevelConfig.xml, each game's levels in
    /// ascending experience.
    /// </summary>
    public static void InitGameLevelConfig()
    {
        GlobalClass.GameLevelConfig.Clear();
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "GameLevelConfig.xml"));
        foreach (XmlNode game in doc.SelectNodes("GameLevelConfig/Game"))
        {
            List<ExperienceLevel> levels = new List<ExperienceLevel>();
            foreach (XmlNode node in game.SelectNodes("Level"))
            {
                levels.Add(new ExperienceLevel(int.Parse(node.Attributes["level"].Value),
                    int.Parse(node.Attributes["experience"].Value), node.Attributes["name"].Value));
            }
            levels.Sort((a, b) => a.Experience.CompareTo(b.Experience));
            GlobalClass.GameLevelConfig[game.Attributes["id"].Value] = levels;
        }
    }

    /// <summary>
    /// Fills GlobalClass.GameChatConfig (quick-chat phrases per game id) from
    /// Config/GameChatConfig.xml.
    /// </summary>
    public static void InitGameChatConfig()
    {
        GlobalClass.GameChatConfig.Clear();
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "GameChatConfig.xml"));
        foreach (XmlNode game in doc.SelectNodes("GameChatConfig/Game"))
        {
            List<GameChat> chats = new List<GameChat>();
            foreach (XmlNode node in game.SelectNodes("Chat"))
            {
                chats.Add(new GameChat(node.InnerText.Trim()));
            }
            GlobalClass.GameChatConfig[game.Attributes["id"].Value] = chats;
        }
    }

    /// <summary>
    /// Picks the voice for a seat: the first voice of the player's sex that no seat uses yet, else
    /// the second one.
    /// </summary>
    public static HuMenSoundEnum InitHumenSound(bool sex, HuMenSoundEnum[] used)
    {
        HuMenSoundEnum first = sex ? HuMenSoundEnum.nanyi : HuMenSoundEnum.nvyi;
        HuMenSoundEnum second = sex ? HuMenSoundEnum.naner : HuMenSoundEnum.nver;
        return Array.IndexOf(used, first) < 0 ? first : second;
    }

    /// <summary>
    /// Shop: puts the nail texture of a prop on every object tagged "fingernail" (the girl hand).
    /// </summary>
    public static void LoadFigernail(string propName)
    {
        Texture nail = Resources.Load("Common/images/Props/" + propName) as Texture;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("fingernail"))
        {
            go.GetComponent<MeshRenderer>().materials[0].SetTexture("_MainTex", nail);
        }
    }

    /// <summary>
    /// Table: shows the five nail objects of one hand and puts the prop's nail texture on them.
    /// </summary>
    public static void LoadFigernailInGame(string propName, Dictionary<string, GameObject> handParts)
    {
        Texture nail = Resources.Load("Common/images/Props/" + propName) as Texture;
        for (int i = 1; i <= 5; i++)
        {
            GameObject go;
            if (handParts.TryGetValue("fingernail0" + i, out go) && go != null)
            {
                go.active = true;
                go.renderer.material.SetTexture("_MainTex", nail);
            }
        }
    }

    /// <summary>
    /// Shop: puts a tattoo prop's texture in the decal slot of the hand mesh "mid".
    /// </summary>
    public static void LoadWenSheng(string propName, GameObject mid, bool boyHand)
    {
        Texture tattoo = Resources.Load("Common/images/Props/" + propName) as Texture;
        SkinnedMeshRenderer skin = mid.GetComponent<SkinnedMeshRenderer>();
        if (boyHand)
        {
            skin.material.SetTexture("_DecalTex", tattoo);
        }
        else
        {
            skin.materials[0].SetTexture("_DecalTex", tattoo);
        }
    }

    /// <summary>
    /// Table: as LoadWenSheng; nothing happens when the hand has no "mid" object.
    /// </summary>
    public static void LoadWenShengInGame(string propName, GameObject mid, bool boyHand)
    {
        if (mid == null)
        {
            return;
        }
        LoadWenSheng(propName, mid, boyHand);
    }

    public static void ScrollBackGround(Rect position, Texture2D texture)
    {
        if (texture == null)
        {
            return;
        }
        GUI.DrawTexture(position, texture);
    }

    /// <summary>
    /// Darkens the whole screen behind a dialog; ScrrenMask(true) darkens more.
    /// </summary>
    public static void ScrrenMask()
    {
        ScrrenMask(false);
    }

    public static void ScrrenMask(bool deep)
    {
        int index = deep ? 1 : 0;
        if (maskTextures[index] == null)
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, new Color(0f, 0f, 0f, deep ? 0.7f : 0.4f));
            texture.Apply();
            maskTextures[index] = texture;
        }
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), maskTextures[index]);
    }

    public static void ShowOrHideHandProp(bool show, List<GameObject> props)
    {
        foreach (GameObject prop in props)
        {
            if (prop != null)
            {
                prop.SetActiveRecursively(show);
            }
        }
    }

    /// <summary>
    /// Extracts a zip file into a folder, overwriting files already there.
    /// </summary>
    public static void UnzipItem(string zipFile, string targetDirectory)
    {
        ZipFile.ExtractToDirectory(zipFile, targetDirectory, true);
    }

    /// <summary>
    /// Signature hash for web requests (see LoginSite, WebClient.GetSignature): the lowercase MD5
    /// hex of DataParse.Encrypt.
    /// </summary>
    public static string Encrypt(string input)
    {
        return DataParse.Encrypt(input);
    }

    /// <summary>
    /// MAC address of the first network adapter that is not a loopback, as hex digits without
    /// separators; empty when there is none.
    /// </summary>
    public static string GetMacAddressByNetworkInformation()
    {
        foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
            {
                continue;
            }
            string mac = adapter.GetPhysicalAddress().ToString();
            if (!string.IsNullOrEmpty(mac))
            {
                return mac;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Length as the server counts it: a character above ASCII counts as two bytes.
    /// </summary>
    public static int GetByteLengthOfString(string text)
    {
        int length = 0;
        foreach (char c in text)
        {
            length += c > 127 ? 2 : 1;
        }
        return length;
    }

    public static void CloseClient()
    {
        Application.Quit();
    }

    /// <summary>
    /// Closes both server connections (room and hall) directly; each client then raises its
    /// onConnectionLost, as a disconnect does.
    /// </summary>
    public static void DisConnectServer()
    {
        if (SmartFox.Connection.IsConnected())
        {
            SmartFox.Connection.Disconnect();
        }
        SmartFox hall = new SmartFox();
        if (hall.IsConnected)
        {
            hall.DisConnectServer();
        }
    }

    /// <summary>
    /// Flashes the game window in the Windows task bar to draw attention (GlobalClass.Hwnd);
    /// elsewhere, or without a window handle, nothing happens.
    /// </summary>
    public static void FlashWindow()
    {
        if (GlobalClass.Hwnd != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            FlashWindow(GlobalClass.Hwnd, true);
        }
    }
}
