/*
 * Renders the CANFilePage Forms page by inflating a native Android layout and sizing it to fill
 * the renderer. OnElementChanged adds the inflated view once, and OnLayout then measures and
 * places that view on each layout pass, so OnLayout relies on it having been set.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaLix;
using SelvaLix.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ImageView = Android.Widget.ImageView;
using View = Android.Views.View;
using SelvaLix.Resx;

[assembly: ExportRenderer(typeof(CANFilePage), typeof(CANFilePageRenderer))]
namespace SelvaLix.Droid
{
    class CANFilePageRenderer : PageRenderer
    {
        private View _view;

        public CANFilePageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // Skips the work when the renderer is being detached or reused, so the layout is
            // inflated only for the first element.
            if (e.OldElement != null || Element == null)
            {
                return;
            }

            try
            {
                View view = (Context as Android.App.Activity).LayoutInflater.Inflate(Resource.Layout.CANFilePage,
                    this, false);
                _view = view;
                this.AddView(_view);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // Exactly specs force the child to the renderer's own size; for example, bounds 0 to
            // 1080 give a child width of 1080.
            var msw = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            var msh = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);

            _view.Measure(msw, msh);
            _view.Layout(0, 0, r - l, b - t);
        }
    }
}
