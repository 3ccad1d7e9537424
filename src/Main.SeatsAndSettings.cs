/*
 * Handles seat bookkeeping, tile display effects and saved settings for the table. Winds are
 * assigned to the four seats, and per-seat flags are set when a player declares a ready hand.
 * Concealed kongs are revealed at settlement, and call animations are played in sequence from
 * comma-separated strings. Players are looked up by desk index, nickname or ID. Volume, sound and
 * quality options are written to PlayerPrefs as one pipe-separated string and read back into
 * ConstString. GetGameSetting must run before SetGameSetting for the stored volumes to reach the
 * audio sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Main : GameParent
{
    /// <summary>
    /// Rotates the four winds so the seat named by direction becomes east, and the rest follow in
    /// the order current, right, opposite, left. For example, 右边 gives RightPlayer east, DmPlayer
    /// south, LeftPlayer west and the current player north. Btn_Feng_0141, 0143, 0145 and 0147 and
    /// PlayerInfo feng_0 to feng_3 always show the current, right, opposite and left seat's wind,
    /// in that order. Any other direction value changes nothing.
    /// </summary>
    private void DongNanXiBei(DeskDircetion direction)
    {
        switch (direction)
        {
            case DeskDircetion.当前:
                GlobalClass.CurrentPlayer.Eswn = ESWN.east;
                RightPlayer.Eswn = ESWN.south;
                DmPlayer.Eswn = ESWN.west;
                LeftPlayer.Eswn = ESWN.north;
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["east_ui"];
                // ESWN.south.ToString() yields the member name "south", so it indexes the same key
                // as the literal strings used on neighbouring lines.
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ESWN.south.ToString()];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["south_ui"];
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["west_ui"];
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ESWN.north.ToString()];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["north_ui"];
                break;
            case DeskDircetion.右边:
                GlobalClass.CurrentPlayer.Eswn = ESWN.north;
                RightPlayer.Eswn = ESWN.east;
                DmPlayer.Eswn = ESWN.south;
                LeftPlayer.Eswn = ESWN.west;
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ESWN.north.ToString()];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["north_ui"];
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["east_ui"];
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ESWN.south.ToString()];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["south_ui"];
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["west_ui"];
                break;
            case DeskDircetion.对面:
                GlobalClass.CurrentPlayer.Eswn = ESWN.west;
                RightPlayer.Eswn = ESWN.north;
                DmPlayer.Eswn = ESWN.east;
                LeftPlayer.Eswn = ESWN.south;
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["west_ui"];
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng[ESWN.north.ToString()];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["north_ui"];
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["east_ui"];
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng[ESWN.south.ToString()];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["south_ui"];
                break;
            case DeskDircetion.左边:
                GlobalClass.CurrentPlayer.Eswn = ESWN.south;
                RightPlayer.Eswn = ESWN.west;
                DmPlayer.Eswn = ESWN.north;
                LeftPlayer.Eswn = ESWN.east;
                Btn_Feng_0141.renderer.material.mainTexture = Texture_Feng[ESWN.south.ToString()];
                PlayerInfo["feng_0"].renderer.material.mainTexture = Texture_Feng["south_ui"];
                Btn_Feng_0143.renderer.material.mainTexture = Texture_Feng["west"];
                PlayerInfo["feng_1"].renderer.material.mainTexture = Texture_Feng["west_ui"];
                Btn_Feng_0145.renderer.material.mainTexture = Texture_Feng[ESWN.north.ToString()];
                PlayerInfo["feng_2"].renderer.material.mainTexture = Texture_Feng["north_ui"];
                Btn_Feng_0147.renderer.material.mainTexture = Texture_Feng["east"];
                PlayerInfo["feng_3"].renderer.material.mainTexture = Texture_Feng["east_ui"];
                break;
            default:
                break;
        }
    }

    private void SetPlayerTing(DeskDircetion direction)
    {
        // The short form treats the declaration as a plain ting: isKouTing is true, so piaoTing is
        // ignored and -1 is never stored.
        SetPlayerTing(direction, true, -1);
    }

    /// <summary>
    /// Records a ready-hand declaration for one seat. Only the local seat's tiles are touched. The
    /// other seats just get their TingPai flag, plus their PiaoTing flag when isKouTing is false.
    /// </summary>
    private void SetPlayerTing(DeskDircetion direction, bool isKouTing, int piaoTing)
    {
        switch (direction)
        {
            case DeskDircetion.当前:
                // Sets IsTuoGuanIng before the tiles are changed.
                IsTuoGuanIng = true;
                MyShouPai.ForEach(delegate(GameObject item)
                {
                    // Each local hand tile is tinted with KouTingColor, set to the fixed height
                    // 1.35 and has any MjAction component removed.
                    item.renderer.material.SetColor("_Color", ConstString.KouTingColor);
                    item.transform.position = new Vector3(item.transform.position.x, 1.35f, item.transform.position.z);
                    MjAction action = item.GetComponent<MjAction>();
                    if (action != null)
                        Destroy(action);
                });
                // Only one of these two local flags is set per call: IsTingPaiIng for a kou ting,
                // or PiaoTingIngType for the other kind. Nothing here clears the other flag.
                if (isKouTing)
                    IsTingPaiIng = true;
                else
                    PiaoTingIngType = piaoTing;
                break;
            case DeskDircetion.右边:
                // The TingPai flag is set in both modes; KouTingQiPai checks it before laying this
                // seat's hand down.
                RightPlayerTingPai = true;
                if (!isKouTing)
                    rightPlayerPiaoTing = true;
                break;
            case DeskDircetion.对面:
                DmPlayerTingPai = true;
                if (!isKouTing)
                    DmPlayerPiaoTing = true;
                break;
            case DeskDircetion.左边:
                LeftPlayerTingPai = true;
                if (!isKouTing)
                    leftPlayerPiaoTing = true;
                break;
        }
    }

    /// <summary>
    /// Compares deskIndex against the left, right and opposite players in that order. Any value
    /// that matches none of them, including an unknown index, returns the current player rather
    /// than null.
    /// </summary>
    private UserInfo GetUserByDeskIndex(int deskIndex)
    {
        if (deskIndex == (int)LeftPlayer.DeskIndex)
            return LeftPlayer;
        else if (deskIndex == (int)RightPlayer.DeskIndex)
            return RightPlayer;
        else if (deskIndex == (int)DmPlayer.DeskIndex)
            return DmPlayer;
        else
            return GlobalClass.CurrentPlayer;
    }

    /// <summary>
    /// Same matching order and fallback as GetUserByDeskIndex, by exact string equality. A null or
    /// unmatched nick returns the current player. If two players share a nickname, the first match
    /// in left, right, opposite order wins.
    /// </summary>
    private UserInfo GetUserByNickName(string nick)
    {
        if (nick == LeftPlayer.NickName)
            return LeftPlayer;
        else if (nick == RightPlayer.NickName)
            return RightPlayer;
        else if (nick == DmPlayer.NickName)
            return DmPlayer;
        else
            return GlobalClass.CurrentPlayer;
    }

    /// <summary>
    /// Same order and fallback as the other lookups. An unmatched ID yields
    /// GlobalClass.CurrentPlayer.
    /// </summary>
    private UserInfo GetUserByUserID(int userID)
    {
        if (userID == LeftPlayer.UserID)
            return LeftPlayer;
        else if (userID == RightPlayer.UserID)
            return RightPlayer;
        else if (userID == DmPlayer.UserID)
            return DmPlayer;
        else
            return GlobalClass.CurrentPlayer;
    }

    /// <summary>
    /// Gives each existing hand model the skinned mesh chosen by that seat's Sex flag. True selects
    /// RightMesh and false selects RightMesh_Woman. A seat whose hand object is null is skipped.
    /// The figures, props and left-hand models are then switched on. HideHandSkin undoes these
    /// steps.
    /// </summary>
    private void ShowHandSkin()
    {
        if (DmHand != null)
        {
            if (DmPlayer.Sex)
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                // updateWhenOffscreen makes Unity keep skinning this mesh while it is outside the
                // camera view.
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (SelfHand != null)
        {
            if (GlobalClass.CurrentPlayer.Sex)
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (RightHand != null)
        {
            if (RightPlayer.Sex)
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        if (LeftHand != null)
        {
            if (LeftPlayer.Sex)
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh;
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
            else
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = RightMesh_Woman;
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            }
        }
        // Null entries in WomanFigures are skipped, so destroyed figures do not stop the loop.
        foreach (GameObject woman in WomanFigures)
        {
            if (woman != null)
                woman.active = true;
        }
        Common.ShowOrHideHandProp(true, PropObjList);
        if (LeftHandMan != null)
        {
            LeftHandMan.SetActiveRecursively(true);
        }
        if (LeftHandWoman != null)
        {
            LeftHandWoman.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Clears the shared mesh on each existing hand so nothing is drawn, and deactivates the
    /// figures, props and left-hand models. Both Sex branches assign null, so the result is the
    /// same for either value.
    /// </summary>
    private void HideHandSkin()
    {
        if (DmHand != null)
        {
            if (DmPlayer.Sex)
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                DmHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (SelfHand != null)
        {
            if (GlobalClass.CurrentPlayer.Sex)
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                SelfHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (RightHand != null)
        {
            if (RightPlayer.Sex)
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                RightHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        if (LeftHand != null)
        {
            if (LeftPlayer.Sex)
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
            else
            {
                LeftHandParent["mid"].GetComponent<SkinnedMeshRenderer>().sharedMesh = null;
            }
        }
        foreach (GameObject woman in WomanFigures)
        {
            if (woman != null)
                woman.active = false;
        }
        Common.ShowOrHideHandProp(false, PropObjList);
        if (LeftHandMan != null)
        {
            LeftHandMan.SetActiveRecursively(false);
        }
        if (LeftHandWoman != null)
        {
            LeftHandWoman.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Spawns a copy of the DaHu prefab and sets its textures. It places the copy by seat and plays
    /// the dahu_long clip once.
    /// </summary>
    private void InstanceDaHu(bool sex, DeskDircetion direction)
    {
        //创建发动画大虎的小龙
        GameObject daHu = (GameObject)Instantiate(DaHu);
        // These objects are looked up by name across the scene with GameObject.Find, and their
        // textures are replaced from DaHu_Textures.
        GameObject Mesh = GameObject.Find("long_di");
        GameObject mask = GameObject.Find("long_mask");
        Mesh.renderer.material.mainTexture = DaHu_Textures["long"];
        mask.renderer.material.mainTexture = DaHu_Textures["long_mask"];
        AudioClip dahu = LongFengMusicClip["dahu_long"];//大虎声音
        daHu.name = "dahu";
        // Only the three other seats have a fixed position. 当前 falls to the default case and keeps
        // the position the prefab was instantiated with.
        switch (direction)
        {
            case DeskDircetion.对面:
                daHu.transform.position = new Vector3(-6.36f, 11.47f, -33f);
                break;
            case DeskDircetion.右边:
                daHu.transform.position = new Vector3(-11f, 14f, -33f);
                break;
            case DeskDircetion.左边:
                daHu.transform.position = new Vector3(-1.85f, 14f, -33f);
                break;
            default:
                break;
        }
        GameObject LongFengwav = GameObject.Find("LongFengSound");
        LongFengwav.audio.volume = ConstString.Effectvolume;
        // PlayOneShot uses the clip at the effect volume that was just applied, without replacing
        // the source's current clip.
        LongFengwav.audio.PlayOneShot(dahu);
    }


    /// <summary>
    /// Writes the settings as six pipe-separated fields: effect volume, background volume,
    /// human-sound flag, 3D-hand flag, all-sound flag and quality code. For example, volumes 0.8
    /// and 0.5, flags on, off and on, and quality Good produce "0.8|0.5|1|0|1|1". GetGameSetting
    /// reads back this same field order.
    /// </summary>
    private void SaveGameSetting()
    {
        string split = "|";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // AllSoundvolume is one minus the average of the two volumes. With 0.8 and 0.5 it is 1 -
        // 1.3/2 = 0.35, and with both volumes at 1 it is 0.
        AllSoundvolume = 1 - (ConstString.Effectvolume + ConstString.Bgvolume) / 2;
        sb.Append(ConstString.Effectvolume);
        sb.Append(split + ConstString.Bgvolume);
        sb.Append(split + (ConstString.HumanSound ? "1" : "0"));
        sb.Append(split + (ConstString.ThreeDhand ? "1" : "0"));
        sb.Append(split + (ConstString.IsAllSound ? "1" : "0"));

        // Quality is coded as 0 for Simple or any value other than Good and Fantastic, 1 for Good
        // and 2 for Fantastic.
        int showQuality = 0;
        if (ConstString.ShowQuality == ShowQualityEnum.Good)
        {
            showQuality = 1;
        }
        else if (ConstString.ShowQuality == ShowQualityEnum.Fantastic)
        {
            showQuality = 2;
        }

        sb.Append(split + showQuality);

        PlayerPrefs.SetString("playerybmjgamesetting", sb.ToString());
    }

    /// <summary>
    /// Applies the stored volumes to the audio sources: the background volume to the music, fire
    /// and ZaPai sources, and the effect volume to the other five. Fire and ZaPai may be null and
    /// are skipped when they are.
    /// </summary>
    private void SetGameSetting(bool showHand)
    {
        BGMusicObject.audio.volume = ConstString.Bgvolume;
        if (FireObject != null)
        {
            FireObject.audio.volume = ConstString.Bgvolume;
        }
        if (ZaPaiSnd != null)
        {
            ZaPaiSnd.audio.volume = ConstString.Bgvolume;
        }
        HandOutMJMusicObject.audio.volume = ConstString.Effectvolume;
        AnimationMusicObject.audio.volume = ConstString.Effectvolume;
        TishiMusicObject.audio.volume = ConstString.Effectvolume;
        HumanSoundObject.audio.volume = ConstString.Effectvolume;
        TimeSound.audio.volume = ConstString.Effectvolume;
        IsOpenSound = ConstString.IsAllSound;
    }

    /// <summary>
    /// Loads the string written by SaveGameSetting. Fewer than five fields leaves every setting
    /// unchanged. The sixth field, quality, is optional.
    /// </summary>
    private void GetGameSetting()
    {
        if (PlayerPrefs.HasKey("playerybmjgamesetting"))
        {
            string param = PlayerPrefs.GetString("playerybmjgamesetting");
            // AllSoundvolume is still recomputed below when the stored string is empty or too
            // short, using whatever volumes are already in ConstString.
            if (param != null && param.Length > 0)
            {
                string[] values = param.Split('|');
                if (values.Length >= 5)
                {
                    // float.TryParse sets its out target to 0 when parsing fails, so a malformed
                    // volume field silences that channel instead of keeping the old value.
                    float.TryParse(values[0], out ConstString.Effectvolume);
                    float.TryParse(values[1], out ConstString.Bgvolume);

                    int tempValue = 0;
                    // A flag is changed only when its field parses as an integer. Then 1 means
                    // true and any other number means false, so "2" turns the option off.
                    if (int.TryParse(values[2], out tempValue))
                    {
                        ConstString.HumanSound = tempValue == 1 ? true : false;
                    }

                    if (int.TryParse(values[3], out tempValue))
                    {
                        ConstString.ThreeDhand = tempValue == 1 ? true : false;
                    }

                    int isAllSound = 0;
                    if (int.TryParse(values[4], out isAllSound))
                    {
                        ConstString.IsAllSound = isAllSound == 1 ? true : false;
                    }
                    int showQuality = 0;
                    // Any quality code other than 0 or 1, including negative or larger numbers,
                    // selects Fantastic. The chosen level is applied to QualitySettings
                    // immediately, not only to ConstString.
                    if (values.Length > 5 && int.TryParse(values[5], out showQuality))
                    {
                        if (showQuality == 0)
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Simple;
                            QualitySettings.currentLevel = QualityLevel.Simple;
                        }
                        else if (showQuality == 1)
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Good;
                            QualitySettings.currentLevel = QualityLevel.Good;
                        }
                        else
                        {
                            ConstString.ShowQuality = ShowQualityEnum.Fantastic;
                            QualitySettings.currentLevel = QualityLevel.Fantastic;
                        }
                    }
                }
            }
            AllSoundvolume = 1 - (ConstString.Effectvolume + ConstString.Bgvolume) / 2;
        }
    }

    /// <summary>
    /// message must be a byte array, or the cast throws InvalidCastException. The decoded station
    /// is used for three steps in order: the seat is removed, its data is cleared and its hand is
    /// destroyed.
    /// </summary>
    private void UserLeaveHelp(object message)
    {
        MessageStruct.UserAction userAction = DataParse.AnalysisData<MessageStruct.UserAction>((byte[])message);
        UserLeave((int)userAction.station);
        UserLeaveDataClear(userAction.station, 4);
        DestoryHand(userAction.station);
    }

    /// <summary>
    /// Builds a new flat list of every tile object: hands, walls, flower tiles, called sets,
    /// discards and PengGangList. Dictionaries contribute only their values. Changing the returned
    /// list does not alter the source collections. An object held in two collections appears twice.
    /// </summary>
    private List<GameObject> GetAllMJGameObject()
    {
        List<GameObject> list = new List<GameObject>();
        list.AddRange(MyShouPai);
        list.AddRange(RightShouPai);
        list.AddRange(DmShouPai);
        list.AddRange(LeftShouPai);
        list.AddRange(MyPaiQiang);
        list.AddRange(LeftPaiQiang);
        list.AddRange(DmPaiQiang);
        list.AddRange(RightPaiQiang);
        list.AddRange(MyHuaPaiList);
        list.AddRange(LeftHuaPaiList);
        list.AddRange(RightHuaPaiList);
        list.AddRange(DmHuaPaiList);
        list.AddRange(MyLanPaiMJs.Values);
        list.AddRange(LeftLanPaiMJs.Values);
        list.AddRange(DmLanPaiMJs.Values);
        list.AddRange(RightLanPaiMJs.Values);
        list.AddRange(MyOutMJs.Values);
        list.AddRange(RightPlayerOutMJs.Values);
        list.AddRange(LeftPlayerOutMJs.Values);
        list.AddRange(OppositePlayerOutMJs.Values);
        list.AddRange(PengGangList.Values);
        return list;
    }

    /// <summary>
    /// Lays down the hand of another seat that has declared ting by giving every tile in that hand
    /// one fixed rotation. A seat without its TingPai flag, and the local seat, are left as they
    /// are.
    /// </summary>
    public void KouTingQiPai(DeskDircetion direction)
    {
        switch (direction)
        {
            case DeskDircetion.当前:
                {
                    return;
                }
            case DeskDircetion.右边:
                {
                    if (!RightPlayerTingPai)
                    {
                        return;
                    }

                    // RightRotation is a shared field, so the rotation set here persists for later
                    // code that reads it.
                    RightRotation.eulerAngles = new Vector3(270f, 90f, 0f);
                    for (int i = 0; i < RightShouPai.Count; i++)
                    {
                        RightShouPai[i].transform.rotation = RightRotation;
                    }
                    break;
                }
            case DeskDircetion.对面:
                {
                    if (!DmPlayerTingPai)
                    {
                        return;
                    }

                    DmRotation.eulerAngles = new Vector3(270f, 0f, 0f);
                    for (int j = 0; j < DmShouPai.Count; j++)
                    {
                        DmShouPai[j].transform.rotation = DmRotation;
                    }
                    break;
                }
            case DeskDircetion.左边:
                {
                    if (!LeftPlayerTingPai)
                    {
                        return;
                    }

                    LeftRotation.eulerAngles = new Vector3(270f, 270f, 0f);
                    for (int k = 0; k < LeftShouPai.Count; k++)
                    {
                        LeftShouPai[k].transform.rotation = LeftRotation;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Plays one call animation per entry of a string shaped like "2:3,0:1", where each entry is
    /// desk index, then level. Level 1 is chi, 2 is peng and 3 is gang. Each flash is awaited
    /// before the next entry starts, so the animations run one after another.
    /// </summary>
    private IEnumerator FenSuiAnimation(string actionListStr)
    {
        // An empty string only waits the zero-second yield. Split then returns a single empty
        // entry, which the length check skips, so nothing plays.
        if (actionListStr.Length <= 0)
        {
            yield return new WaitForSeconds(0);
        }
        string[] userActions = actionListStr.Split(',');
        for (int i = 0; i < userActions.Length; i++)
        {
            if (userActions[i].Length > 0)
            {
                string[] userAction = userActions[i].Split(':');
                int deskIndex = 0;
                int level = 0;
                // The && stops at a bad desk index, but an entry whose desk index parses and has
                // no colon throws when index 1 is read.
                if (int.TryParse(userAction[0], out deskIndex) && int.TryParse(userAction[1], out level))
                {
                    DeskDircetion direction = getPlayerDirection(deskIndex);
                    // sex becomes 1 when the seat's Sex flag is true and stays 0 otherwise. For
                    // example, a peng by a seat with Sex true plays the clip "fensui_peng_1".
                    int sex = 0;
                    switch (direction)
                    {
                        case DeskDircetion.当前:
                            if (GlobalClass.CurrentPlayer.Sex)
                            {
                                sex = 1;
                            }
                            break;
                        case DeskDircetion.对面:
                            if (DmPlayer.Sex)
                            {
                                sex = 1;
                            }
                            break;
                        case DeskDircetion.右边:
                            if (RightPlayer.Sex)
                            {
                                sex = 1;
                            }
                            break;
                        case DeskDircetion.左边:
                            if (LeftPlayer.Sex)
                            {
                                sex = 1;
                            }
                            break;
                    }
                    // Levels other than 1 to 3 match no case, so that entry plays neither sound
                    // nor animation.
                    switch (level)
                    {
                        case 1: //吃
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_chi_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_chi", direction));
                                break;
                            }
                        case 2: //碰
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_peng_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_peng", direction));
                                break;
                            }
                        case 3: //杠
                            {
                                HumanSoundObject.audio.PlayOneShot(HumanSoundClip["fensui_gang_" + sex]);
                                yield return StartCoroutine(LanPaiTishiFlash("fx_gang", direction));
                                break;
                            }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns face-down concealed kong tiles face up at settlement. The input looks like
    /// "1:5,12;3:7": a desk index, then the tile values that seat holds as concealed kongs.
    /// </summary>
    private void ShowAnGangNum(string anGangListStr)
    {
        if (anGangListStr.Length <= 0)
        {
            return;
        }

        string[] actionListArr = anGangListStr.Split(';');
        foreach (string actionStr in actionListArr)
        {
            string[] tempStr = actionStr.Split(':');
            if (tempStr[0].Length > 0)
            {
                // int.Parse throws on a non-numeric desk index or tile value, and an entry with a
                // desk part but no colon throws when tempStr[1] is read.
                DeskDircetion direction = getPlayerDirection(int.Parse(tempStr[0]));
                List<int> gangList = new List<int>();
                string[] paiStrArr = tempStr[1].Split(',');
                for (int j = 0; j < paiStrArr.Length; j++)
                {
                    if (paiStrArr[j].Length > 0)
                    {
                        // Each kong value is added four times, once per tile. For "1:5,12",
                        // gangList becomes 5,5,5,5,12,12,12,12.
                        for (int k = 0; k <= 3; k++)
                        {
                            gangList.Add(int.Parse(paiStrArr[j]));
                        }
                    }
                }
                List<GameObject> lanPaiList = new List<GameObject>();
                Dictionary<string, GameObject> lanPaiArr = new Dictionary<string, GameObject>();
                if (gangList.Count > 0)
                {
                    switch (direction)
                    {
                        case DeskDircetion.当前:
                            // The local seat is skipped with continue, so its own kong tiles are
                            // left unchanged here.
                            continue;
                        case DeskDircetion.右边:
                            {
                                // MyRotation is a shared field reused here as the face-down
                                // orientation for this seat.
                                MyRotation.eulerAngles = new Vector3(0f, 270f, 180f);
                                lanPaiArr = RightLanPaiMJs;
                                break;
                            }
                        case DeskDircetion.对面:
                            {
                                MyRotation.eulerAngles = new Vector3(0f, 180f, 180f);
                                lanPaiArr = DmLanPaiMJs;
                                break;
                            }
                        case DeskDircetion.左边:
                            {
                                MyRotation.eulerAngles = new Vector3(0f, 90f, 180f);
                                lanPaiArr = LeftLanPaiMJs;
                                break;
                            }
                    }
                    foreach (GameObject go in lanPaiArr.Values)
                    {
                        // Only tiles marked AnGang whose value is 0 or less are collected, meaning
                        // kong tiles that have not yet been drawn with a value. Their order is the
                        // order in which the dictionary yields them.
                        if (go.GetComponent<MjValueAttribute>().MjAttribute.AnGang && go.GetComponent<MjValueAttribute>().MjAttribute.ToInt() <= 0)
                        {
                            lanPaiList.Add(go);
                        }
                    }
                    // The number of hidden tiles must equal four times the number of kong values.
                    // On a mismatch the error is logged, and break leaves the outer loop, so later
                    // seats in the string are also skipped.
                    if (lanPaiList.Count != gangList.Count)
                    {
                        Common.Log("结算显示所有暗杠出错，lanPaiList.Coun：" + lanPaiList.Count + " gangList.Count：" + gangList.Count);
                        break;
                    }
                    // Draws each value onto the matching hidden tile. Within every group of four,
                    // positions 1 and 2 receive MyRotation while positions 0 and 3 keep their
                    // current rotation. With eight tiles, indices 1, 2, 5 and 6 are turned.
                    for (int k = 0; k < gangList.Count; k++)
                    {
                        MJCreater.Draw(gangList[k], lanPaiList[k], Texture_MaJiang);
                        if (k % 4 == 1 || k % 4 == 2)
                        {
                            lanPaiList[k].transform.rotation = MyRotation;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Highlights tiles related to the tile on ob across every seat's discards and called sets.
    /// Matches and neighbours are added to TheSameMjs and NearMjs. ForeachRecoverColor must run to
    /// restore the colours and empty both lists.
    /// </summary>
    public void FindAllTheSamePai(GameObject ob)
    {
        MaJiang mj = ob.GetComponent<MjValueAttribute>().MjAttribute;
        ForeachChangColor(MyOutMJs, mj);
        ForeachChangColor(RightPlayerOutMJs, mj);
        ForeachChangColor(OppositePlayerOutMJs, mj);
        ForeachChangColor(LeftPlayerOutMJs, mj);
        ForeachChangColor(MyLanPaiMJs, mj);
        ForeachChangColor(RightLanPaiMJs, mj);
        ForeachChangColor(DmLanPaiMJs, mj);
        ForeachChangColor(LeftLanPaiMJs, mj);
    }

    /// <summary>
    /// Colours each tile that equals mj with SameMjColor. Tiles whose integer value is one away are
    /// coloured with NearMjColor. For example, if mj is 23, tiles 22 and 24 count as neighbours.
    /// The lists are only appended to, so a second call before recovery adds the same objects
    /// again.
    /// </summary>
    private void ForeachChangColor(Dictionary<string, GameObject> dicMj, MaJiang mj)
    {
        foreach (GameObject go in dicMj.Values)
        {
            MjValueAttribute attr = go.GetComponent<MjValueAttribute>();
            // Objects without MjValueAttribute are ignored, and so are LanPai tiles and AnGang
            // tiles valued below 65.
            if (attr == null)
            {
                continue;
            }
            if (attr.MjAttribute.LanPai
                || (attr.MjAttribute.AnGang && attr.MjAttribute.ToInt() < 65))
            {
                continue;
            }
            // Both checks run for every tile, so if a tile passed both, the neighbour colour set
            // second would be the one shown.
            if (attr.MjAttribute.Equals(mj))
            {
                go.renderer.material.color = ConstString.SameMjColor;
                TheSameMjs.Add(go);
            }
            if (attr.MjAttribute.ToInt() == mj.ToInt() - 1 || attr.MjAttribute.ToInt() == mj.ToInt() + 1)
            {
                go.renderer.material.color = ConstString.NearMjColor;
                NearMjs.Add(go);
            }
        }
    }

    /// <summary>
    /// Restores every tile coloured by ForeachChangColor and then empties both tracking lists, so a
    /// repeated highlight starts from a clean state.
    /// </summary>
    public void ForeachRecoverColor()
    {
        foreach (GameObject goSame in TheSameMjs)
        {
            // Tiles destroyed since they were highlighted compare equal to null in Unity and are
            // skipped.
            if (goSame == null)
            {
                continue;
            }
            // LanPai tiles go back to the normal colour with alpha 0.65, and every other tile gets
            // the full normal colour.
            if (goSame.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                goSame.renderer.material.color = new Color(ConstString.MjNormalColor.r, ConstString.MjNormalColor.g, ConstString.MjNormalColor.b, 0.65f);
                continue;
            }
            goSame.renderer.material.color = ConstString.MjNormalColor;
        }
        foreach (GameObject goNear in NearMjs)
        {
            if (goNear == null)
            {
                continue;
            }
            if (goNear.GetComponent<MjValueAttribute>().MjAttribute.LanPai)
            {
                goNear.renderer.material.color = new Color(ConstString.MjNormalColor.r, ConstString.MjNormalColor.g, ConstString.MjNormalColor.b, 0.65f);
                continue;
            }
            goNear.renderer.material.color = ConstString.MjNormalColor;
        }
        TheSameMjs.Clear();
        NearMjs.Clear();
    }

    /// <summary>
    /// Draws the peng or gang tile for the seat first, because the coroutine needs the returned
    /// object. The coroutine is started but not awaited, so this method returns before the
    /// animation ends.
    /// </summary>
    private void JianGangAction(DeskDircetion direction, MaJiang peng)
    {
        GameObject pengMJ = DrawPlayerPengGang(direction, peng);
        StartCoroutine(JianGangHand(pengMJ, direction));
    }

    /// <summary>
    /// Starts ChiPengHelpGangHelp as a coroutine and returns at once, without waiting for it to
    /// finish.
    /// </summary>
    public void ChiPengHelp()
    {
        StartCoroutine(ChiPengHelpGangHelp());
    }
}
