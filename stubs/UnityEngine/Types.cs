// Stand-in for Unity's value types and assets as the scripts use them: Rect, RectOffset, Color, Vector2,
// Vector3, Matrix4x4, Mathf, Random, Texture2D (size read from the PNG), TextAsset, AudioClip, Font and
// AudioSource (Play prints the clip's name).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        /// <summary>
        /// Gives "x,y,width,height" rounded to whole numbers, unlike Unity's labelled "(x:...,
        /// y:..., width:..., height:...)" form.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0},{2:0},{3:0}", x, y, width, height);
        }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left; this.right = right; this.top = top; this.bottom = bottom;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color white = new Color(1f, 1f, 1f);
        public static Color black = new Color(0f, 0f, 0f);
        public static Color yellow = new Color(1f, 0.92f, 0.016f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// All zeros in this stub, unlike Unity's identity, which has ones on the diagonal.
        /// </summary>
        public static Matrix4x4 identity = new Matrix4x4();
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();

        public static int Range(int min, int max) { return rnd.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
    }

    // _____________________________________________ assets

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // a PNG's size stands in its IHDR chunk
        internal Texture2D(byte[] png) : this(Big(png, 16), Big(png, 20))
        {
        }

        static int Big(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

        /// <summary>
        /// Pixels are not stored in this stub, unlike Unity; SetPixel and Apply do nothing.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void Apply(bool updateMipmaps) { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        /// <summary>
        /// Prints the clip's name instead of playing it, unlike Unity.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("sound " + clip.name);
        }
    }
}
