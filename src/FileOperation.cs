using System.IO;

/// <summary>
/// Reads and writes whole files for the photo and advertisement code; folders are created when
/// missing.
/// </summary>
public class FileOperation
{
    /// <summary>
    /// Full path of a file in a user folder; the folder is created when it does not exist.
    /// </summary>
    public static string GetUserDirectoryPath(string directory, string fileName)
    {
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        return Path.Combine(directory, fileName);
    }

    public static byte[] read(string path)
    {
        return File.ReadAllBytes(path);
    }

    /// <summary>
    /// Writes the bytes to directory/fileName and returns that path.
    /// </summary>
    public static string save(byte[] data, string directory, string fileName)
    {
        string path = GetUserDirectoryPath(directory, fileName);
        File.WriteAllBytes(path, data);
        return path;
    }
}
