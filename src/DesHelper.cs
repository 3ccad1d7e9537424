/*
 * Encrypts and decrypts strings with DES, using the provider's default CBC mode and PKCS7 padding,
 * fixed ASCII key and IV constants, and Base64 text for the ciphertext. Encode and Decode use the
 * same key and IV, so a string passed through Encode and then Decode comes back unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class DesHelper
{
    public DesHelper() { }

    /// <summary>
    /// DES needs an 8-byte key and IV, so each constant must give exactly 8 bytes under ASCII
    /// encoding, or CreateEncryptor and CreateDecryptor throw.
    /// </summary>
    private const string KEY_64 = "CHANGEME";
    private const string IV_64 = "CHANGEME";

    /// <summary>
    /// DES加密偏移量，长度: 8 字节
    /// </summary>
    public static string Encode(string data)
    {
        byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
        byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write))
            {
                using (StreamWriter sw = new StreamWriter(cst))
                {
                    sw.Write(data);
                    // The writer's flush pushes the text into the cipher stream. FlushFinalBlock
                    // then pads and writes the last block, and only after that does the memory
                    // stream hold the whole ciphertext.
                    sw.Flush();
                    cst.FlushFinalBlock();
                    sw.Flush();
                    // GetBuffer can be longer than the data written, so only the first Length
                    // bytes are encoded.
                    return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
                }
            }
        }
    }

    /// <summary>
    /// DES解密偏移量，长度: 8 字节
    /// </summary>
    public static string Decode(string data)
    {
        byte[] byKey = System.Text.ASCIIEncoding.ASCII.GetBytes(KEY_64);
        byte[] byIV = System.Text.ASCIIEncoding.ASCII.GetBytes(IV_64);

        byte[] byEnc;
        try
        {
            byEnc = Convert.FromBase64String(data);
        }
        catch
        {
            // Text that is not valid Base64 gives null here instead of an exception.
            return null;
        }

        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        using (MemoryStream ms = new MemoryStream(byEnc))
        {
            using (CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read))
            {
                using (StreamReader sr = new StreamReader(cst))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
