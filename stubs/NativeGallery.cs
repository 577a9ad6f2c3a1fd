// Stand-in for the NativeGallery plug-in: the caller sets the permission; images go to album/fileName here.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied, Granted, ShouldAsk }

    public static Permission permission = Permission.ShouldAsk;

    public static Permission CheckPermission() => permission;

    public static void OpenSettings() => Console.WriteLine("NativeGallery: settings opened");

    public static Permission SaveImageToGallery(Texture2D image, string album, string fileName)
    {
        string path = Path.Combine(album, fileName);
        Directory.CreateDirectory(album);
        // Writes raw pixels to a file; the plug-in encodes into the gallery.
        File.WriteAllBytes(path, image.GetRawTextureData());
        Console.WriteLine("NativeGallery: saved " + path);
        return Permission.Granted;
    }
}
