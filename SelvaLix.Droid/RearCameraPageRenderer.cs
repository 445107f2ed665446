/*
 * Shows an image fetched from a RearCameraPage's urlServer on Android and keeps refreshing it. On
 * first attachment the renderer inflates the preview layout, loads one bitmap synchronously, shows
 * it and adds the view. A 500 ms timer then refetches the image through DoThread for as long as
 * the page's _IsRunningTimer flag is true, while OnLayout sizes the inflated view to fill the
 * renderer.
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
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(RearCameraPage), typeof(RearCameraPageRenderer))]
namespace SelvaLix.Droid
{
    class RearCameraPageRenderer : PageRenderer
    {
        /// <summary>
        /// Set when a timer fetch displays a bitmap and cleared when a later fetch returns null, so
        /// the else branch in DoThread runs once per run of failures.
        /// </summary>
        bool _bThread = false;
        Bitmap _imageBitmap;
        CameraImageView _imageView;
        RearCameraPage _ParentPage;
        View _view;

        public RearCameraPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            _ParentPage = e.NewElement as RearCameraPage;
            // Setup happens only on a first attachment; the page reference is still updated before
            // this check.
            if (e.OldElement != null || this.Element == null)
                return;

            try
            {
                View view = (this.Context as Activity).LayoutInflater.Inflate(Resource.Layout.preview, this, false);
                _view = view;
                _imageView = _view.FindViewById<CameraImageView>(Resource.Id.idImageView);

                if (MainActivity.Instance != null)
                {
                    MainActivity app = MainActivity.Instance;
                    _imageBitmap = app.GetImageBitmapFromUrl(_ParentPage.urlServer);
                }
                // Shown after the synchronous fetch, so it remains only when that fetch returned
                // null; the first successful timer fetch hides it.
                _ParentPage._App.Showload();

                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    _imageBitmap.Dispose();
                }
                this.AddView(_view);
            }
            catch (Exception)
            {
                // The finally block still runs after this return, so the timer starts even if
                // setup threw.
                return;
            }
            finally
            {
                TimeSpan ts = System.TimeSpan.FromMilliseconds(500);
                _ParentPage._IsRunningTimer = true;
                // Repeats every 500 ms until a tick finds _IsRunningTimer false and returns false.
                // DoThread is not awaited, so slow fetches can overlap.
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
            // Measures the view to exactly the renderer's size and places it at the top-left so it
            // covers the page.
            int fixedWidthMeasureSpec = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            int fixedHeightMeasureSpec = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);
            _view.Measure(fixedWidthMeasureSpec, fixedHeightMeasureSpec);
            _view.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Each tick awaits a fetch, swaps any returned bitmap into the view and hides the loading
        /// indicator; nothing happens when MainActivity.Instance is null.
        /// </summary>
        async void DoThread()
        {
            System.Console.WriteLine("Rear Image Load and Display");
            if (MainActivity.Instance != null)
            {
                _imageBitmap = await MainActivity.Instance.GetImageBitmapFromUrlAsync(_ParentPage.urlServer);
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
    }
}
