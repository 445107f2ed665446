/*
 * Shows a server image for a HorizonLinePage on Android and lets the user drag a line up and down
 * over it. When the page element first attaches, the renderer inflates a layout and configures the
 * CameraImageView from the page's _Min, _Max and _Type. It then loads one image synchronously,
 * draws the page's _Horizonline scaled by a per-type ratio and shows the value in a text view. A
 * 500 ms timer refetches the image from _urlServer while the page's _IsRunningTimer flag stays
 * true. Vertical drags write _Horizonline back to the page, so the page holds the chosen value and
 * the renderer only displays it.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelvaLix;
using SelvaLix.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(HorizonLinePage), typeof(HorizonLinePageRenderer))]
namespace SelvaLix.Droid
{
    class HorizonLinePageRenderer : PageRenderer
    {
        TextView _textView;
        Bitmap _imageBitmap;
        CameraImageView _imageView;
        HorizonLinePage _ParentPage;
        View _view;
        /// <summary>
        /// Vertical drag distance divided by 5; it is zeroed after each applied step.
        /// </summary>
        float _touchMove;
        /// <summary>
        /// Set when a timer fetch shows a bitmap and cleared when a later fetch returns null, so
        /// the else branch in DoThread acts once per run of failures.
        /// </summary>
        bool _bThread = false;
        float _TouchStartX = 0;
        float _TouchStartY = 0;
        /// <summary>
        /// Multiplier from _Horizonline to the pixel row passed to SetUserLine; OnElementChanged
        /// chooses it from _Type.
        /// </summary>
        float _fRatio = 2.0f;

        public HorizonLinePageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            // Assigned before the early return, so the page reference follows the latest element
            // even when setup is skipped.
            _ParentPage = e.NewElement as HorizonLinePage;
            // Setup runs only on a first attachment; a swap from an old element or a detach leaves
            // the existing view as it is.
            if (e.OldElement != null || this.Element == null)
                return;

            try
            {
                View view = (this.Context as Activity).LayoutInflater.Inflate(Resource.Layout.horizon_line, this, false);
                _view = view;
                _imageView = _view.FindViewById<CameraImageView>(Resource.Id.idImageView);
                _imageView.useGuideLine = true;
                _imageView.VerticalMin = _ParentPage._Min;
                _imageView.VerticalMax = _ParentPage._Max;
                _imageView.useSelectLine = true;
                _imageView.MType = _ParentPage._Type;

                if (MainActivity.Instance != null)
                {
                    MainActivity app = MainActivity.Instance;
                    _imageBitmap = app.GetImageBitmapFromUrl(_ParentPage._urlServer);
                }
                // The loading indicator appears after the synchronous fetch, so it stays visible
                // only when that fetch yields no bitmap; the first successful timer fetch hides
                // it.
                _ParentPage._App.Showload();

                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    _imageBitmap.Dispose();
                }
                _textView = _view.FindViewById<TextView>(Resource.Id.idTextView);
                // Clamps the stored value into [_Min, _Max]; Max is checked last, so if _Min
                // exceeded _Max the value would end at _Max.
                if (_ParentPage._Horizonline < _ParentPage._Min)
                    _ParentPage._Horizonline = _ParentPage._Min;
                if (_ParentPage._Horizonline > _ParentPage._Max)
                    _ParentPage._Horizonline = _ParentPage._Max;

                // Example: _Type 3 with _Horizonline 100 gives SetUserLine((int)(100 * 2.666)),
                // which is 266 because the cast truncates 266.6.
                if (_ParentPage._Type == 2)
                    _fRatio = 2.124f;
                else if (_ParentPage._Type == 3)
                    _fRatio = 2.666f;
                else
                    _fRatio = 2.0f;

                _imageView.SetUserLine((int)(_ParentPage._Horizonline * _fRatio));
                _textView.Text = string.Format(" {0} ", _ParentPage._Horizonline);
                this.AddView(_view);
            }
            catch (Exception)
            {
                // Returning from catch still runs the finally block, so the refresh timer starts
                // even when inflation or setup throws.
                return;
            }
            finally
            {
                TimeSpan ts = System.TimeSpan.FromMilliseconds(500);
                _ParentPage._IsRunningTimer = true;
                // Device.StartTimer repeats while the callback returns true, and the first tick
                // that finds _IsRunningTimer false ends it. DoThread is not awaited, so a fetch
                // longer than 500 ms can overlap the next tick.
                Device.StartTimer(ts, () =>
                                {
                                    if (_ParentPage._IsRunningTimer)
                                    {
                                        DoThread();     // no wait
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                });
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // Forces the inflated view to exactly the renderer's width and height and lays it out
            // from the top-left corner so it fills the page.
            int fixedWidthMeasureSpec = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            int fixedHeightMeasureSpec = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);
            _view.Measure(fixedWidthMeasureSpec, fixedHeightMeasureSpec);
            _view.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Runs on each timer tick. It awaits an async fetch of _urlServer and, when a bitmap
        /// arrives, hides the loading indicator and swaps the bitmap into the image view. A null
        /// result after an earlier success takes the else branch once, guarded by _bThread. Every
        /// call ends with a forced garbage collection, and the whole body is skipped when
        /// MainActivity.Instance is null.
        /// </summary>
        async void DoThread()
        {
            System.Console.WriteLine("Front Image Load and Display");
            if (MainActivity.Instance != null)
            {
                _imageBitmap = await MainActivity.Instance.GetImageBitmapFromUrlAsync(_ParentPage._urlServer);
                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    _imageBitmap.Dispose();
                    _bThread = true;
                }
                else
                if (_bThread)
                {
                    (_imageView.Drawable as Android.Graphics.Drawables.BitmapDrawable).Bitmap.Dispose();
                    _bThread = false;
                }
                System.GC.Collect();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                // Raw screen coordinates anchor the gesture, so the view's own position does not
                // shift the deltas.
                _TouchStartX = e.RawX;
                _TouchStartY = e.RawY;
            }
            else if (e.Action == MotionEventActions.Move)
            {
                // Only the vertical distance drives the line; the horizontal one is just logged.
                float fDelta_x = e.RawX - _TouchStartX;
                float fDelta_y = e.RawY - _TouchStartY;
                int iHorizonline = _ParentPage._Horizonline;
                
                System.Console.WriteLine("TouchEvent {0}/{1}", fDelta_x, fDelta_y);
                // virtual scroll Y 
                if (fDelta_y == 0.0f)
                {
                    return false;
                }
                // Every 5 pixels of vertical drag move the line by one unit, and dragging down is
                // positive. Example: a 23-pixel drag gives 4.6, truncated to 4, so _Horizonline
                // rises by 4.
                _touchMove = (fDelta_y) / 5;
                // Under 5 pixels the anchor is kept, so slow drags accumulate until they reach a
                // full unit.
                if (_touchMove < 1.0f && _touchMove > -1.0f)
                {
                    return false;
                }
                iHorizonline += (int)_touchMove;
                _touchMove = 0.0f;
                // Same clamp as in OnElementChanged, applied before the page value is written.
                if (iHorizonline < _ParentPage._Min)
                    iHorizonline = _ParentPage._Min;
                if (iHorizonline > _ParentPage._Max)
                    iHorizonline = _ParentPage._Max;
                _ParentPage._Horizonline = iHorizonline;
                _imageView.SetUserLine((int)(_ParentPage._Horizonline * _fRatio));
                _textView.Text = string.Format(" {0} ", _ParentPage._Horizonline);
                // The anchor moves to the current point, so the fractional remainder of the step
                // (0.6 in the example) is dropped.
                _TouchStartX = e.RawX;
                _TouchStartY = e.RawY;
            }
            else if (e.Action == MotionEventActions.Up)
            {
                // Up clears the anchor, and the next gesture's Down sets a fresh one.
                _TouchStartX = 0;
                _TouchStartY = 0;
            }
            return base.OnTouchEvent(e);
        }
    }
}
