// JPEG encoder plug-in: the texture's pixels as JPEG bytes, through StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
    readonly Texture2D texture;
    readonly float quality;
    byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        this.texture = texture;
        this.quality = quality;
    }

    public void doEncoding()
    {
        Color32[] pixels = texture.GetPixels32();
        byte[] rgba = new byte[pixels.Length * 4];
        for (int i = 0; i < pixels.Length; i++)
        {
            rgba[4 * i] = pixels[i].r;
            rgba[4 * i + 1] = pixels[i].g;
            rgba[4 * i + 2] = pixels[i].b;
            rgba[4 * i + 3] = pixels[i].a;
        }
        using (MemoryStream stream = new MemoryStream())
        {
            new ImageWriter().WriteJpg(rgba, texture.width, texture.height, ColorComponents.RedGreenBlueAlpha, stream, (int)quality);
            bytes = stream.ToArray();
        }
    }

    public byte[] GetBytes()
    {
        return bytes;
    }
}
