using System;
using System.Globalization;
using System.Text;

/// <summary>
/// String conversions. Str2* give 0 for text that is not a number; bytes and strings are UTF-8.
/// </summary>
public static class StringUtil
{
    public static int Str2Int(string str)
    {
        int v;
        return int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
    }

    public static long Str2Long(string str)
    {
        long v;
        return long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
    }

    public static float Str2Float(string str)
    {
        float v;
        return float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
    }

    public static byte[] Str2Bytes(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }

    public static string Bytes2Str(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    public static string URLEncode(string str)
    {
        return Uri.EscapeDataString(str);
    }

    public static string ToBase64String(byte[] bytes)
    {
        return Convert.ToBase64String(bytes);
    }

    public static byte[] FromBase64String(string str)
    {
        return Convert.FromBase64String(str);
    }

    /// <summary>
    /// Compares dot-separated numbers in turn (a missing part counts as 0): 1 when ver1 is higher, -1 when lower, else 0.
    /// </summary>
    public static int CompareVersion(string ver1, string ver2)
    {
        string[] a = ver1.Split('.');
        string[] b = ver2.Split('.');
        for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
        {
            long x = i < a.Length ? Str2Long(a[i]) : 0;
            long y = i < b.Length ? Str2Long(b[i]) : 0;
            if (x != y)
            {
                return x > y ? 1 : -1;
            }
        }
        return 0;
    }
}
