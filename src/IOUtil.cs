/*
 * Thin wrappers over System.IO. The existence checks, reads and deletes call straight through and
 * let exceptions reach the caller. WriteAllText and WriteAllBytes pass their write to Write, which
 * turns any exception into its message, so callers of the writers must test the returned string
 * for emptiness rather than catch.
 */
using System;
using System.IO;

/// <summary>
/// File helpers. The Write* methods create the file's folder first and return "" on success, else the error's message.
/// </summary>
public static class IOUtil
{
    public static bool IsFileExists(string path)
    {
        return File.Exists(path);
    }

    public static bool IsDirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    public static string ReadAllText(string path)
    {
        return File.ReadAllText(path);
    }

    public static byte[] ReadAllBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static string WriteAllText(string path, string content)
    {
        return Write(path, () => File.WriteAllText(path, content));
    }

    public static string WriteAllBytes(string path, byte[] bytes)
    {
        return Write(path, () => File.WriteAllBytes(path, bytes));
    }

    public static void DeleteDirectory(string path, bool recursive)
    {
        Directory.Delete(path, recursive);
    }

    public static void DeleteFile(string path)
    {
        File.Delete(path);
    }

    static string Write(string path, Action write)
    {
        try
        {
            string dir = Path.GetDirectoryName(path);
            // A bare file name has no folder part, so folder creation is skipped and the file
            // lands in the current directory.
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            write();
            return "";
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }
}
