using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests as lower-case hex.
/// </summary>
public static class MD5Util
{
    /// <summary>
    /// A null encoding means UTF-8.
    /// </summary>
    public static string HashString(string str, Encoding encoding)
    {
        return HashBytes((encoding ?? Encoding.UTF8).GetBytes(str));
    }

    public static string HashFile(string fileName)
    {
        using (FileStream fs = File.OpenRead(fileName))
        {
            return Convert.ToHexStringLower(MD5.HashData(fs));
        }
    }

    public static string HashBytes(byte[] bytes)
    {
        return Convert.ToHexStringLower(MD5.HashData(bytes));
    }
}
