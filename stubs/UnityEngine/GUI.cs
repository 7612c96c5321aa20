// Engine stand-in: immediate-mode GUI (one pass a frame) that records what it draws, and the
// textures it draws.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        byte[] rgba;
        byte[] Pixels => rgba ??= new byte[width * height * 4];

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored, so every texture here stores four bytes per
        /// pixel, unlike Unity, where the format decides how pixels are stored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>
        /// Only the size is read, from the big-endian width and height that the PNG format places
        /// at bytes 16 and 20 of its IHDR chunk; the pixels are not decoded and stay zero, that is,
        /// transparent black.
        /// </summary>
        internal static Texture2D FromPng(string name, byte[] png) =>
            new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };

        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

        /// <summary>Copies from the screen, which the stand-in never renders into: opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                {
                    int i = ((destY + y) * width + destX + x) * 4;
                    Pixels[i] = Pixels[i + 1] = Pixels[i + 2] = 0;
                    Pixels[i + 3] = 255;
                }
        }

        /// <summary>
        /// Apply does nothing here; in Unity it uploads changed pixels to the GPU, while this
        /// stub's reads and PNG encoding use the pixel array directly.
        /// </summary>
        public void Apply() { }

        public Color32[] GetPixels32()
        {
            var c = new Color32[width * height];
            for (int i = 0; i < c.Length; i++) c[i] = new Color32(Pixels[4 * i], Pixels[4 * i + 1], Pixels[4 * i + 2], Pixels[4 * i + 3]);
            return c;
        }

        public byte[] EncodeToPNG()
        {
            using var ms = new MemoryStream();
            new ImageWriter().WritePng(Pixels, width, height, ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
        public float fixedWidth, fixedHeight;
        public string name = "";
        public override string ToString() => "GUIStyle '" + name + "'";
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle horizontalScrollbar = new GUIStyle { name = "horizontalscrollbar" };
        public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
    }

    /// <summary>One thing a GUI pass drew: a texture, or a button with its text or texture name.</summary>
    public class GUIRecord
    {
        public bool isButton;
        public string name;
        public Rect rect;
        public float alpha;
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin current;
        static List<(Vector2 offset, Rect clip)> stack = new List<(Vector2, Rect)>();
        static List<GUIRecord> drawing = new List<GUIRecord>();
        static int nextId, hotId = -1;

        public static Color color = Color.white;
        public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }

        /// <summary>What the last complete GUI pass drew, in order.</summary>
        public static IReadOnlyList<GUIRecord> Drawn { get; private set; } = new List<GUIRecord>();

        internal static void BeginFrame()
        {
            drawing = new List<GUIRecord>();
            color = Color.white;
            current = null;
            nextId = 0;
            stack = new List<(Vector2, Rect)> { (Vector2.zero, new Rect(0, 0, Screen.width, Screen.height)) };
        }

        internal static void EndFrame()
        {
            Drawn = drawing;
            if (Input.GetMouseButtonUp(0)) hotId = -1;
        }

        /// <summary>The rect on screen, the part of it that the clip lets through, and whether any does.</summary>
        static bool Place(Rect r, out Rect placed, out Rect visible)
        {
            var (offset, clip) = stack[stack.Count - 1];
            placed = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
            float x0 = Math.Max(placed.x, clip.x), y0 = Math.Max(placed.y, clip.y);
            float x1 = Math.Min(placed.xMax, clip.xMax), y1 = Math.Min(placed.yMax, clip.yMax);
            visible = new Rect(x0, y0, x1 - x0, y1 - y0);
            return x1 > x0 && y1 > y0;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null)
            {
                Debug.LogWarning("GUI.DrawTexture: no texture to draw");
                return;
            }
            if (Place(position, out Rect r, out _))
                drawing.Add(new GUIRecord { name = image.name, rect = r, alpha = Mathf.Clamp01(color.a) });
        }

        public static bool Button(Rect position, string text) => Button(position, text, skin.button);

        /// <summary>True when a press that began on this button is released inside it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            int id = nextId++;
            if (!Place(position, out Rect r, out Rect hit)) return false;
            string label = !string.IsNullOrEmpty(text) ? text : style.normal.background != null ? style.normal.background.name : "-";
            drawing.Add(new GUIRecord { isButton = true, name = label, rect = r, alpha = Mathf.Clamp01(color.a) });
            var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (Input.GetMouseButtonDown(0) && hotId < 0 && hit.Contains(mouse)) hotId = id;
            if (Input.GetMouseButtonUp(0) && hotId == id)
            {
                hotId = -1;
                return hit.Contains(mouse);
            }
            return false;
        }

        public static void BeginGroup(Rect position)
        {
            var (offset, _) = stack[stack.Count - 1];
            Place(position, out _, out Rect clip);
            stack.Add((new Vector2(offset.x + position.x, offset.y + position.y), clip));
        }

        public static void EndGroup() => stack.RemoveAt(stack.Count - 1);

        /// <summary>Clamps the scroll position to the content, then offsets and clips what follows.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            // The two alwaysShow flags are ignored and no scrollbars are drawn or dragged here,
            // unlike Unity, which draws them and lets the user scroll; the position changes only
            // when the caller passes a new one.
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
            var (offset, _) = stack[stack.Count - 1];
            Place(position, out _, out Rect clip);
            stack.Add((new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y), clip));
            return scrollPosition;
        }

        public static void EndScrollView() => EndGroup();
    }
}
