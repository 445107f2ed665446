// Stand-in for Android.Graphics: bitmaps decoded from image bytes, and a canvas that records
// what is drawn on it instead of drawing.
using System.Collections.Generic;
using System.Linq;

namespace Android.Graphics
{
    public struct Color
    {
        public string Name { get; private set; }
        public static Color Yellow => new Color { Name = "Yellow" };
        public static Color Red => new Color { Name = "Red" };
        public override string ToString() => Name;
    }

    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public static class BitmapFactory
    {
        /// <summary>A bitmap for JPEG or PNG bytes (its size read from their header), null for anything else.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only PNG and JPEG headers are read, and only for their size; Android's BitmapFactory
            // also decodes GIF, BMP and WebP, and it decodes the pixels as well.
            var d = data.Skip(offset).Take(length).ToArray();
            if (d.Length > 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
                return new Bitmap { Width = Int(d, 16, 4), Height = Int(d, 20, 4) };
            for (int i = 2; d.Length > 1 && d[0] == 0xFF && d[1] == 0xD8 && i + 9 < d.Length; i += 2 + Int(d, i + 2, 2))
            {
                if (d[i] != 0xFF)
                    break;
                if (d[i + 1] >= 0xC0 && d[i + 1] <= 0xC3)
                    return new Bitmap { Height = Int(d, i + 5, 2), Width = Int(d, i + 7, 2) };
            }
            return null;
        }

        static int Int(byte[] d, int at, int count) => d.Skip(at).Take(count).Aggregate(0, (v, b) => v << 8 | b);
    }

    public class Matrix : Java.Lang.Object
    {
        public const int MscaleY = 4;
        readonly float[] _values = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public void GetValues(float[] values) => _values.CopyTo(values, 0);
    }

    public class Rect
    {
    }

    public class PathEffect : Java.Lang.Object
    {
    }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }

        public void SetStyle(Style style)
        {
        }

        public PathEffect SetPathEffect(PathEffect effect) => effect;

        public sealed class Style
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }
    }

    public class Path : Java.Lang.Object
    {
        public float Y { get; private set; }

        public void MoveTo(float x, float y) => Y = y;

        /// <summary>
        /// QuadTo does nothing here, so the Y that DrawPath records is the one from the path's last
        /// MoveTo.
        /// </summary>
        public void QuadTo(float x1, float y1, float x2, float y2)
        {
        }
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>One entry a drawn line: "COLOR line at Y", or "dashed line at Y".</summary>
        public List<string> Drawn { get; } = new List<string>();

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) =>
            Drawn.Add($"{paint.Color} line at {startY}");

        public void DrawPath(Path path, Paint paint) => Drawn.Add($"dashed line at {path.Y}");
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) => Bitmap = bitmap;
        public Bitmap Bitmap { get; }
    }
}
