/*
 * Shows a live image from the page's server URL with guide lines for the page's range, refreshed
 * every 500 ms. OnElementChanged inflates the layout, copies range and type into the
 * CameraImageView, loads a first image synchronously and starts a Forms timer. Each timer tick
 * calls DoThread to fetch the next image asynchronously. The timer keeps running while the page's
 * _IsRunningTimer flag is true, so the page stops refreshing by clearing that flag.
 */
using System;
using System.Timers;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaLix;
using SelvaLix.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ImageView = Android.Widget.ImageView;
using View = Android.Views.View;
using Button = Android.Widget.Button;

[assembly: ExportRenderer(typeof(FrontCameraPage), typeof(FrontCameraPageRenderer))]
namespace SelvaLix.Droid
{
    class FrontCameraPageRenderer : PageRenderer
    {

        private Bitmap _imageBitmap;
        private CameraImageView _imageView;
        private FrontCameraPage _ParentPage;
        private Button _Button;
        private View _view;
        /// <summary>
        /// Set after DoThread shows a bitmap, and cleared once that bitmap is released after a
        /// failed fetch.
        /// </summary>
        private bool _bThread = false;
        public FrontCameraPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // Assigned before the early return, so it holds the new page, or null when the element
            // is removed.
            _ParentPage = e.NewElement as FrontCameraPage;

            if (e.OldElement != null || Element == null)
            {
                return;
            }
            try
            {
                View view = (Context as Android.App.Activity).LayoutInflater.Inflate(Resource.Layout.FrontCameraPage,
                        this, false);

                _view = view;

                _imageView = _view.FindViewById<CameraImageView>(Resource.Id.image);
                _imageView.useGuideLine = true;
                _imageView.VerticalMin = _ParentPage._Min;
                _imageView.VerticalMax = _ParentPage._Max;
                _imageView.MType = _ParentPage._Type;

                if(MainActivity.Instance != null)
                {
                    var activity = MainActivity.Instance;
                    _imageBitmap = activity.GetImageBitmapFromUrl(_ParentPage._urlServer);
                }

                // The loading indicator is shown first and hidden only if the first image arrived;
                // otherwise it stays until DoThread gets one.
                _ParentPage._App.Showload();
                if (_imageBitmap != null)
                {
                    _ParentPage._App.Hideload();
                    _imageView.SetImageBitmap(null);
                    _imageView.SetImageBitmap(_imageBitmap);
                    // The bitmap is disposed right after it is handed to the view, and the field
                    // is reused for the next download.
                    _imageBitmap.Dispose();
                }

                _Button = _view.FindViewById<Button>(Resource.Id.btnRestart);
                _Button.Text = Resx.AppResources.CameraPageCameraReverse;
                // The reverse-camera button is shown only for type 3; for other types it is
                // invisible but still takes up its space in the layout.
                if (_ParentPage._Type == 3)
                {
                    _Button.Visibility = ViewStates.Visible;
                    _Button.Click += (sender, e1) =>
                {
                    _ParentPage.ReverseCameraPosition();
                };
                }
                else
                {
                    _Button.Visibility = ViewStates.Invisible;
                }
                this.AddView(_view);
            }
            catch (Exception)
            {

            }
            finally
            {
                // This runs in finally, so polling starts even if inflating or the first download
                // threw.
                var time = TimeSpan.FromMilliseconds(500);
                _ParentPage._IsRunningTimer = true;
                Device.StartTimer(time, () =>
                {
                    // The flag is checked on each tick; once it is false, the callback returns
                    // false and the timer stops for good.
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
        /// The timer does not await this method, so a fetch slower than 500 ms can still be running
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
                    // After a failed fetch, the last shown bitmap is released once; later failures
                    // leave the view alone until a fetch succeeds.
                    if(_bThread)
                    {
                        var drawable = _imageView.Drawable as BitmapDrawable;
                        drawable.Bitmap.Dispose();
                        _bThread = false;
                    }
                }
                // Forces a collection after each tick to reclaim the memory of released bitmaps.
                GC.Collect();
            }
        }
    }
}
