/*
 * Lets the user set a hood line on a live camera image by dragging vertically. OnElementChanged
 * inflates the layout, clamps the page's _Hoodline into _Min.._Max, draws it as the red line
 * scaled by a type-dependent ratio and shows its value in a text view. A 500 ms Forms timer then
 * refreshes the image through DoThread while the page's _IsRunningTimer flag stays true.
 * OnTouchEvent turns vertical drags into hood line changes and writes the clamped value back to
 * the page.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SelvaLix;
using SelvaLix.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ImageView = Android.Widget.ImageView;
using Math = System.Math;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(HoodLinePage), typeof(HoodLinePageRenderer))]
namespace SelvaLix.Droid
{
    class HoodLinePageRenderer : PageRenderer
    {
        private TextView _textView;
        private Bitmap _imageBitmap;
        private HoodLinePage _ParentPage;
        private CameraImageView _imageView;
        private View _view;
        /// <summary>
        /// Set after DoThread shows a bitmap, and cleared once that bitmap is released after a
        /// failed fetch.
        /// </summary>
        private bool _bThread = false;

        /// <summary>
        /// Holds the drag distance, in hood line units, for the current move event; it is reset to
        /// zero once applied.
        /// </summary>
        private float _touchMove = 0;
        private float _TouchStartX = 0;
        private float _TouchStartY = 0;
        /// <summary>
        /// Converts hood line units into the image's pixel rows; it is set from the page type in
        /// OnElementChanged.
        /// </summary>
        private float _fRatio = 2.0f;
        public HoodLinePageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            _ParentPage = e.NewElement as HoodLinePage;

            if (e.OldElement != null || Element == null)
            {
                return;
            }

            try
            {
                View view =
                    (Context as Android.App.Activity).LayoutInflater.Inflate(Resource.Layout.HoodLinePage, this,
                        false);

                _view = view;

                _imageView = _view.FindViewById<CameraImageView>(Resource.Id.image);
                _imageView.useSelectLine = true;
                _imageView.MType = _ParentPage._Type;

                if (MainActivity.Instance != null)
                {
                    var activity = MainActivity.Instance;
                    _imageBitmap = activity.GetImageBitmapFromUrl(_ParentPage._urlServer);
                }

                _ParentPage._App.Showload();
                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    _imageBitmap.Dispose();
                }

                _textView = _view.FindViewById<TextView>(Resource.Id.txtView);

                // Type 2 gives 2.124, type 3 gives 2.666 and any other type 2.0. The ratio is
                // applied here before SetUserLine because CameraImageView applies only the image
                // scale to the red line.
                if (_ParentPage._Type == 2)
                    _fRatio = 2.124f;
                else if (_ParentPage._Type == 3)
                    _fRatio = 2.666f;
                else
                    _fRatio = 2.0f;

                // The minimum is applied before the maximum, so if _Min exceeds _Max the value
                // ends at _Max.
                if (_ParentPage._Hoodline < _ParentPage._Min)
                    _ParentPage._Hoodline = _ParentPage._Min;
                if (_ParentPage._Hoodline > _ParentPage._Max)
                    _ParentPage._Hoodline = _ParentPage._Max;

                _imageView.SetUserLine((int)(_ParentPage._Hoodline * _fRatio));

                _textView.Text = $" {_ParentPage._Hoodline} ";
                this.AddView(_view);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // This runs in finally, so polling starts even if inflation or the first download
                // threw; each tick checks the page flag and stops the timer once it is false.
                var time = TimeSpan.FromMilliseconds(500);
                _ParentPage._IsRunningTimer = true;
                Device.StartTimer(time, () =>
                {
                    if (_ParentPage._IsRunningTimer)
                    {
                        DoThread();
                        return true; // runs again, or false to stop
                    }
                    else
                        return false;
                });
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            var msw = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            var msh = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);

            _view.Measure(msw, msh);
            _view.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// The timer does not await this method, so a fetch slower than 500 ms may still be running
        /// when the next tick starts another.
        /// </summary>
        private async void DoThread()
        {
            if (MainActivity.Instance != null)
            {
                var activity = MainActivity.Instance;
                _imageBitmap = await activity.GetImageBitmapFromUrlAsync(_ParentPage._urlServer);
                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    _imageBitmap.Dispose();
                    _bThread = true;
                }
                else
                {
                    // Only the first failed fetch after a success releases the shown bitmap; later
                    // failures do nothing until an image arrives.
                    if (_bThread)
                    {
                        var drawable = _imageView.Drawable as BitmapDrawable;
                        drawable.Bitmap.Dispose();
                        _bThread = false;
                    }
                }

                GC.Collect();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Raw screen coordinates are used, so the drag distance does not depend on the view's
            // own position.
            if (e.Action == MotionEventActions.Down)
            {
                _TouchStartX = e.RawX;
                _TouchStartY = e.RawY;
            }
            else if (e.Action == MotionEventActions.Move)
            {
                float moveX = e.RawX - _TouchStartX;
                float moveY = e.RawY - _TouchStartY;

                int WantHoodline = _ParentPage._Hoodline;

                System.Console.WriteLine("TouchEvent {0}/{1}", moveX, moveY);
                // With no vertical movement, the line stays as it is and the event is reported as
                // unhandled.
                if (moveY == 0)
                    return false;

                // Five pixels of drag move the line by one unit. A move under five pixels returns
                // early without resetting the start point, so small moves add up until they reach
                // a full unit. Example: a 12-pixel drag down gives 2.4, which truncates to +2.
                _touchMove = (moveY / 5);
                if (_touchMove < 1 && _touchMove > -1) return false;

                WantHoodline += (int)(_touchMove);
                _touchMove = 0;

                // The value is clamped to the page range before it is stored, so the drawn line
                // never leaves _Min.._Max.
                if (WantHoodline < _ParentPage._Min)
                    WantHoodline = _ParentPage._Min;
                if (WantHoodline > _ParentPage._Max)
                    WantHoodline = _ParentPage._Max;

                _ParentPage._Hoodline = WantHoodline;
                _imageView.SetUserLine((int)(_ParentPage._Hoodline * _fRatio));

                _textView.Text = $" {_ParentPage._Hoodline} ";

                // The start point moves to the current position only after a change is applied, so
                // the next step is measured from here.
                _TouchStartX = e.RawX;
                _TouchStartY = e.RawY;
            }
            else if (e.Action == MotionEventActions.Up)
            {
                // Up clears the start point; Down sets it again for the next drag.
                _TouchStartX = 0;
                _TouchStartY = 0;
            }

            // Down, Up and any move that changed the line all return the base handler's result.
            return base.OnTouchEvent(e);
        }
    }
}
