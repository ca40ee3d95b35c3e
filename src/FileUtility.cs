/*
 * Static helpers that read and write one text data file at a time, chosen by the shared
 * s_FileName, under either persistentDataPath or the jar URL of the APK's assets folder.
 * CreateFile encrypts with AES in ECB mode and stores Base64 text, while CreateFileNoEncrypt
 * writes the text as given. ReadFile decrypts whatever it reads, so it expects files written by
 * CreateFile. Errors are logged and not rethrown.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class FileUtility
{
    /// <summary>
    /// Every method below uses this name, so callers set it right before each read or write.
    /// </summary>
    public static string s_FileName = "gameData.dat";
    /// <summary>
    /// Holds the path of the last file written by either create method.
    /// </summary>
    public static string m_tempPath = string.Empty;
    /// <summary>
    /// Holds the last text read: raw first, then replaced by the decrypted text.
    /// </summary>
    public static string m_ReadData = string.Empty;
    /// <summary>
    /// 创建文件
    /// </summary>
    public static void CreateFile(string json, bool path)
    {
        json = Encrypt(json);
        StreamWriter sw = null;
        string _path = string.Empty;
        // true selects persistentDataPath; false selects the jar URL from GetDataRawPath.
        if (path)
        {
            _path = GetDataPersistentPath() + "/" + s_FileName;
        }
        else
        {
            _path = GetDataRawPath() + "/" + s_FileName;
        }
        
        m_tempPath =_path;
        try
        {
            // CreateText replaces any existing file. A failure is only logged, and the finally
            // block closes the writer if it was opened.
            sw = System.IO.File.CreateText(_path);
            sw.Write(json);
        }
        catch (Exception e)
        {
            Debug.Log("创建文件件异常 yichang-------：" + e);
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
            }
        }
        Debug.Log("Lujing3====" + _path);
    }
    public static void CreateFileNoEncrypt(string json, bool path)
    {
        
        StreamWriter sw = null;
        string _path = string.Empty;
        if (path)
        {
            _path = GetDataPersistentPath() + "/" + s_FileName;
        }
        else
        {
            _path = GetDataRawPath() + "/" + s_FileName;
        }

        m_tempPath = _path;
        try
        {
            sw = System.IO.File.CreateText(_path);
            sw.Write(json);
        }
        catch (Exception e)
        {
            Debug.Log("创建文件件异常 yichang-------：" + e);
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
            }
        }
        Debug.Log("Lujing3====" + _path);
    }
    
    /// <summary>
    /// 读取文件
    /// </summary>
    public static string ReadFile(bool path)
    {
        string _path = string.Empty;
        if (path)
        {
            _path = GetDataPersistentPath() + "/" + s_FileName;
        }
        else
        {
            _path = GetDataRawPath() + "/" + s_FileName;
        }
        Debug.Log("读取文件路径：" + _path);
        StreamReader sr = null;
        string json = string.Empty;
        try
        {
           // Any failure ends in the catch and returns an empty string, including a missing file
           // or text that is not valid Base64.
           sr = File.OpenText(_path);
           json = sr.ReadToEnd();
            m_ReadData = json;
           // Empty content is returned as is, without decryption.
           if (json != string.Empty)
           {
               json = Decrypt(json);
               m_ReadData = json;
           }
        }
        catch (Exception e)
        {
           Debug.Log("读取文件异常：" + e);
           return string.Empty;
        }
        finally
        {
           if (sr != null)
           {
               sr.Close();
               sr.Dispose();
           }
        }
        return json;
    }
    /// <summary>
    /// AES 加密 
    /// </summary>
    public static string Encrypt(string toE)
    {
        // The key is the UTF-8 bytes of a fixed string shared with Decrypt; both must match for
        // files to round-trip.
        byte[] keyArray = Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF");
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        // ECB encrypts each 16-byte block separately with no IV. PKCS7 always adds padding, so 20
        // bytes become 32 and 32 become 48 before Base64 encoding.
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(toE);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }
    /// <summary>
    /// AES解密
    /// </summary>
    public static string Decrypt(string toD)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF");
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        // This reverses Encrypt: Base64 to bytes, AES decrypt, then UTF-8 text.
        byte[] toEncryptArray = Convert.FromBase64String(toD);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Encoding.UTF8.GetString(resultArray);
    }

    public static string GetDataRawPath()
    {
        // This URL points inside the APK's assets folder; it is read with WWW, as
        // EveryDayLogin.ReadData does, not with File APIs.
        string objPath = "jar:file://" + Application.dataPath + "!/assets";   
        return objPath;
    }

    public static string GetDataPersistentPath()
    {
        string _path = Application.persistentDataPath;
        return _path;
    }
}
