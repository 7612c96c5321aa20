// Gallery plug-in stand-in: the phone's gallery is the folder Gallery under the data path.
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
    public static bool saveImageToGallery(string pathToPhoto, string title)
    {
        if (!File.Exists(pathToPhoto))
        {
            return false;
        }
        string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
        Directory.CreateDirectory(gallery);
        File.Copy(pathToPhoto, Path.Combine(gallery, Path.GetFileName(pathToPhoto)), true);
        return true;
    }
}
