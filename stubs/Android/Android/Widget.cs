// Stand-in for Android.Widget: the widgets the app's layouts and renderers use, and toasts.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context)
        {
        }
    }

    public class TextView : View
    {
        public TextView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler Click;

        /// <summary>A tap on the button.</summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }
        /// <summary>
        /// This matrix stays the identity whatever the image is, unlike Android's, which follows
        /// the scale type.
        /// </summary>
        public Matrix ImageMatrix { get; } = new Matrix();

        public virtual void SetImageBitmap(Bitmap bm)
        {
            Drawable = bm == null ? null : new BitmapDrawable(bm);
            Invalidate();
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        string _text;

        /// <summary>
        /// Context and duration are dropped, so short and long toasts show alike.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { _text = text };

        public void Show() => StandIn.Screen.Show("toast: " + _text);
    }
}
