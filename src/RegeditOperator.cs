/*
 * Static helpers that store, overwrite, read and delete string values in Unity's PlayerPrefs by
 * key name. Each method signals success through its return value. On failure it copies the
 * exception message into errorMsg, and empty input is treated as a failure.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class RegeditOperator
{
    public RegeditOperator()
    {
    }

    /// <summary>
    /// Writes the pairs only if none of the keys is already stored. The first loop checks every key
    /// and throws on the first one it finds, so a failure leaves PlayerPrefs unchanged. A null
    /// dictionary also ends in the catch and returns false.
    /// </summary>
    public static bool addNewKey(Dictionary<string, string> newKeys, ref string errorMsg)
    {
        bool state = false;
        try
        {
            if (newKeys.Keys.Count == 0)
            {
                throw new Exception("newKeys is no values");
            }
            foreach (string strKey in newKeys.Keys)
            {
                if (UnityEngine.PlayerPrefs.HasKey(strKey))
                {
                   throw new Exception("Regedit has the key["+strKey+"]!NO One key has been write in Regedit!");
                }
            }
            foreach (string strKey in newKeys.Keys)
            {
                UnityEngine.PlayerPrefs.SetString(strKey, newKeys[strKey]);
            }
            state = true;
        }
        catch (Exception ex)
        {
            errorMsg = ex.Message;
            return false;

        }
        return state;
    }

    /// <summary>
    /// Unlike addNewKey, this creates or overwrites each key without checking whether it exists. An
    /// empty dictionary is rejected before anything is written.
    /// </summary>
    public static bool alterKeysValue(Dictionary<string, string> keys, ref string errorMsg)
    {
        bool state = false;
        try
        {
            if (keys.Count == 0)
            {
                throw new Exception("keys is no values!");
            }
            foreach (string strkey in keys.Keys)
            {
                UnityEngine.PlayerPrefs.SetString(strkey, keys[strkey]);

            }
            state = true;
        }
        catch (Exception ex)
        {
            errorMsg = ex.Message;
            return false;
        }
        return state;
    }


    /// <summary>
    /// Returns one entry per requested name and uses the string "-1NULL" for names with no stored
    /// key. A repeated name makes Dictionary.Add throw, so, as with an empty array, the method
    /// returns null and sets errorMsg.
    /// </summary>
    public static Dictionary<string, string> getKeysValue(string[] keyNames, ref string errorMsg)
    {
        Dictionary<string, string> keysValues=null;
        try
        {
            if (keyNames.Length == 0)
            {
                throw new Exception("keyNames is empty!");
            }
            keysValues = new Dictionary<string, string>();
            string strValues = string.Empty;
            for (int i = 0; i < keyNames.Length; i++)
            {
                if (UnityEngine.PlayerPrefs.HasKey(keyNames[i]))
                {
                    strValues = UnityEngine.PlayerPrefs.GetString(keyNames[i]);
                }
                else
                {
                    strValues = "-1NULL";
                }
                keysValues.Add(keyNames[i], strValues);
            }
        }
        catch (Exception ex)
        {
            errorMsg = ex.Message;
            return null;
                  
        }
        return keysValues;
    }

    /// <summary>
    /// Passes every name to DeleteKey whether or not it is stored. Only an empty array counts as a
    /// failure.
    /// </summary>
    public static bool deleteKeys(string[] keyNames, ref string errorMsg)
    {
        bool state = false;
        try
        {
            if (keyNames.Length == 0)
            {
                throw new Exception("keyNames is empty!");
            }
            for (int i = 0; i <keyNames.Length; i++)
            {
                UnityEngine.PlayerPrefs.DeleteKey(keyNames[i]);
                             
            }
            state = true;
        }
        catch (Exception ex)
        {
            errorMsg = ex.Message;
            return false;
        }
        return state;
    }
}
