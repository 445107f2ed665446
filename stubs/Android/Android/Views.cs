// Stand-in for Android.Views: views, view groups, layout inflation, touch events and the window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }

        /// <summary>
        /// The times and meta state are dropped here; Android keeps them for GetDownTime,
        /// GetEventTime and MetaState.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { Action = action, RawX = x, RawY = y };
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>What the last draw drew.</summary>
        public Canvas LastDrawing { get; private set; }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// Both specs are ignored and no OnMeasure is called; Android's Measure works out and
        /// stores the view's measured size.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
            // OnLayout always gets changed as true here, where Android passes whether the bounds
            // actually changed.
            OnLayout(true, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>Draws again on the main thread, as Android does after an invalidate.</summary>
        public void Invalidate() => StandIn.MainThread.Post(() =>
        {
            var canvas = new Canvas();
            OnDraw(canvas);
            LastDrawing = canvas;
        });

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size | (int)mode;
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public List<View> Children { get; } = new List<View>();

        public void AddView(View child) => Children.Add(child);

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    /// <summary>Builds views from the app's layout resources (Resources/layout/NAME.xml, NAME from Resource.Layout).</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly Context _context;

        public LayoutInflater(Context context) => _context = context;

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var app = _context.GetType().Assembly;
            var name = ResourceName(app, "Layout", resource);
            using (var stream = app.GetManifestResourceStream("layout/" + name + ".xml"))
            {
                var view = Build(app, XDocument.Load(stream).Root);
                // With attachToRoot set, Android's Inflate returns the root; this stub still
                // returns the inflated view.
                if (attachToRoot)
                    root.AddView(view);
                return view;
            }
        }

        View Build(Assembly app, XElement element)
        {
            var name = element.Name.LocalName;
            var type = name.Contains(".") ? app.GetType(name)
                : typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            var view = (View)Activator.CreateInstance(type, _context, null);
            // Only android:id and android:text are read from the element, while Android applies
            // every attribute to the view.
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
                view.Id = ResourceValue(app, "Id", id.Substring(id.IndexOf('/') + 1));
            var text = (string)element.Attribute(AndroidNs + "text");
            if (text != null && view is Android.Widget.TextView textView)
                textView.Text = text;
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(app, child));
            return view;
        }

        static Type ResourceClass(Assembly app, string kind) =>
            app.GetTypes().First(t => t.Name == kind && t.DeclaringType != null && t.DeclaringType.Name == "Resource");

        static string ResourceName(Assembly app, string kind, int value) =>
            ResourceClass(app, kind).GetFields().First(f => (int)f.GetValue(null) == value).Name;

        static int ResourceValue(Assembly app, string kind, string name) => (int)ResourceClass(app, kind).GetField(name).GetValue(null);
    }
}
