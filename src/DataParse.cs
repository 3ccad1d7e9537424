/*
 * Converts between structs and byte arrays through unmanaged memory, splits a Base64 text message
 * into a 20-byte header and a body, and cuts a body into fixed-size records. ReceiveData yields
 * the body, ByteListToStructList slices it, and AnalysisData reads each slice into a struct. The
 * class also has an MD5 hex digest, a char padding helper and a numeric range check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Security.Cryptography;

using UnityEngine;


public class DataParse
{
    public  static byte[] DataPackage<T>(T msg) where T : struct
    {
        int length = Marshal.SizeOf(typeof(T));
        byte[] data = new byte[length];

       // The unmanaged buffer is exactly the struct size and is freed right after the copy back.
       IntPtr structPtr = Marshal.AllocHGlobal(data.Length);
       Marshal.StructureToPtr(msg, structPtr, false);

       Marshal.Copy(structPtr, data, 0, data.Length);
       Marshal.FreeHGlobal(structPtr);
       return data;
    }


    public static byte[] DataPackage<T>(T msg, int length) where T : struct
    {
        byte[] data = new byte[length];

        // The buffer is at least the struct size, so StructureToPtr never writes past it when
        // length is smaller.
        int bufferSize = Math.Max(data.Length, Marshal.SizeOf(typeof(T)));
        IntPtr structPtr = Marshal.AllocHGlobal(bufferSize);
        try
        {
            // Zeroing first makes any bytes past the struct read back as zero; for an 8-byte
            // struct with length 12, the last 4 bytes are 0.
            Marshal.Copy(new byte[bufferSize], 0, structPtr, bufferSize);
            Marshal.StructureToPtr(msg, structPtr, false);

            Marshal.Copy(structPtr, data, 0, data.Length);
        }
        finally
        {
            Marshal.FreeHGlobal(structPtr);
        }
        return data;
    }

    public static T AnalysisData<T>(byte[] receiveData) where T : struct
    {
        // Input shorter than the struct is zero-padded, so PtrToStructure always reads a full
        // struct's worth of bytes.
        int bufferSize = Math.Max(receiveData.Length, Marshal.SizeOf(typeof(T)));
        byte[] buffer = new byte[bufferSize];
        Array.Copy(receiveData, 0, buffer, 0, receiveData.Length);

        IntPtr intBuffOut = Marshal.AllocHGlobal(bufferSize);
        T packOut;
        try
        {
            Marshal.Copy(buffer, 0, intBuffOut, bufferSize);
            packOut = (T)Marshal.PtrToStructure(intBuffOut, typeof(T));
        }
        finally
        {
            Marshal.FreeHGlobal(intBuffOut);
        }
        return packOut;
    }

    public static byte[] ReceiveData(object data, out byte[] msg)
    {
        string receStr = data.ToString();

        // Only the text before the first '%' is decoded; with no '%', IndexOf returns -1 and
        // Substring throws.
        receStr = receStr.Substring(0, receStr.IndexOf('%'));

        byte[] receData = Convert.FromBase64String(receStr);

        byte[] headMsg = new byte[20];

        // A decoded payload shorter than 20 bytes makes this length negative and throws.
        byte[] mainMsg = new byte[receData.Length - 20];

        Array.Copy(receData, 0, headMsg, 0, 20);
        Array.Copy(receData, 20, mainMsg, 0, receData.Length-20);

        msg = mainMsg;
        return headMsg;
    }

    public static List<T> ByteListToStructList<T>(byte[] mainMsg, int length) where T : struct
    {
        List<T> structList = new List<T>();
        if (mainMsg.Length <= 0)
        {
            return structList;
        }
        byte[] structMsg = new byte[length];
        // Integer division drops a trailing partial record: 50 bytes with length 16 gives 3
        // structs, and the last 2 bytes are ignored.
        for (int i = 0; i < mainMsg.Length / length; i++)
        {
            Array.Copy(mainMsg, i * length, structMsg, 0, length);

            // AnalysisData copies structMsg into its own buffer, so reusing structMsg on each pass
            // is harmless.
            T tStru = AnalysisData<T>(structMsg);
            structList.Add(tStru);
        }

        return structList;
    }

    public static List<T> ByteListToStructList<T>(byte[] mainMsg) where T : struct
    {
        return ByteListToStructList<T>(mainMsg, Marshal.SizeOf(typeof(T)));
    }


    public static string Encrypt(string input)
    {
        // Declare a UTF8Encoding object so we may use the GetByte 
        // method to transform the input string into a byte array.
        byte[] data = null;

        if (string.IsNullOrEmpty(input))
            return input;
       
        data = Encoding.UTF8.GetBytes(input);

        // Declare an MD5 object to use to hash the byte array 
        // containing the characters of the input string. 
        MD5 md5 = MD5.Create();

        byte[] newData = md5.ComputeHash(data);

        // Return the string representation. This is basically 
        // all of the bytes in the array put together into a 
        // string. 
        string result = BitConverter.ToString(newData).Replace("-", string.Empty);
        // Returns 32 lowercase hex characters; null or empty input is returned unchanged at the
        // check above.
        return result.ToLower();
    }

    public static char[] InitCharArray(char[] charArray, int length, char c)
    {
        char[] newCharArray = new char[length];
        for (int i = 0; i < length; i++)
        {
            newCharArray[i] = c;
        }
        // Copies the original over the filled start; a charArray longer than length makes this
        // throw.
        Array.Copy(charArray, 0, newCharArray, 0, charArray.Length);
        return newCharArray;
    }
    /// <summary>
    /// 玩家123 的 Value是否被赋值
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public static bool IsFacesDefined(string Value)
    {
        int value = 0;
        // Any integer up to 60 passes, negatives included; non-numeric text fails.
        if (int.TryParse(Value, out value) && value <= 60)
        {
            return true;
        }
        return false;
    }
}
