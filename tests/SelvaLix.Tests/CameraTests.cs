using System;
using System.Linq;
using System.Threading;
using Android.Graphics.Drawables;
using Android.Views;
using SelvaLix.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace SelvaLix.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// Camera is row 1 of the settings list, after Vehicle at row 0.
        /// </summary>
        static CameraPage OpenCamera(Phone phone)
        {
            phone.LogIn();
            return phone.OpenCategory<CameraPage>(1);
        }

        /// <summary>
        /// Goes through Phone.Tap, which selects the cell through its table's model as the platform
        /// would. It then waits for the pushed page's screen line and casts the current navigation
        /// page to T, so a different page fails the cast.
        /// </summary>
        static T Push<T>(Phone phone, CameraPage camera, string cell) where T : Page
        {
            phone.Tap(phone.OnMain(() => camera.FindByName<DeepCell>(cell)));
            phone.WaitFor("page: " + typeof(T).Name);
            return phone.Current<T>();
        }

        /// <summary>
        /// Counts only exact "GET image" entries, so a request for another file or with a query
        /// string does not count.
        /// </summary>
        static int Frames(Phone phone, string image) => phone.Unit.Requests.ToArray().Count(r => r == "GET " + image);

        [Fact]
        public void An_entry_out_of_range_toasts_and_is_clamped_on_return_marking_the_camera_modified() => Phone.Run(async phone =>
        {
            var camera = OpenCamera(phone);
            // 400 is above the 350 limit that the toast names.
            phone.OnMain(() => camera.FindByName<EntryCell>("entryCameraHeight").Text = "400");
            phone.WaitFor("toast: Camera height must be from 50 to 350.");

            phone.Back();
            phone.WaitFor("page: CategoryPage");
            // After going back, the out-of-range height has been clamped to the upper bound of
            // 350.
            Assert.Equal(350, phone.Category._Settings.Vehicle.CameraHeight);
            var rows = phone.OnMain(() => (System.Collections.Generic.IList<CategoryViewModel>)phone.Category.FindByName<ListView>("lstCategory").ItemsSource);
            // The Camera row (index 1) turns Yellow, while Vehicle and ADAS on either side stay
            // Red.
            Assert.Equal(new[] { "Red", "Yellow", "Red" }, rows.Take(3).Select(r => r.ColorState));
        });

        [Fact]
        public void The_front_camera_shows_the_units_frames_while_shown_and_hides_reverse_on_a_SOLSARA_9() => Phone.Run(async phone =>
        {
            var camera = OpenCamera(phone);
            var front = Push<FrontCameraPage>(phone, camera, "deepFrontCamera");
            var renderer = phone.OnMain(() => Platform.GetRenderer(front));
            var image = renderer.FindViewById<CameraImageView>(Resource.Id.image);
            Assert.Equal(640, ((BitmapDrawable)image.Drawable).Bitmap.Width);
            // With no unit settings given, the unit runs as the default product, and the restart
            // button stays hidden.
            Assert.Equal(ViewStates.Invisible, renderer.FindViewById<Android.Widget.Button>(Resource.Id.btnRestart).Visibility);
            phone.WaitUntil(() => Frames(phone, "image_front.jpg") >= 3);
            phone.WaitUntil(() => image.LastDrawing != null);
            // The overlay drawn over the frame must include this line.
            Assert.Contains("Yellow line at 199.75", image.LastDrawing.Drawn);

            phone.Back();
            phone.WaitFor("page: CameraPage");
            // The pause lets any fetch still in flight finish before the baseline is taken, and
            // the unchanged count 1.2 s later shows that polling stopped when the page was left.
            Thread.Sleep(600);
            var frames = Frames(phone, "image_front.jpg");
            Thread.Sleep(1200);
            Assert.Equal(frames, Frames(phone, "image_front.jpg"));
        });

        [Fact]
        public void On_a_SOLSARA_5P_the_front_cameras_reverse_button_reaches_the_unit() => Phone.Run(async phone =>
        {
            var camera = OpenCamera(phone);
            var front = Push<FrontCameraPage>(phone, camera, "deepFrontCamera");
            var button = phone.OnMain(() => Platform.GetRenderer(front).FindViewById<Android.Widget.Button>(Resource.Id.btnRestart));
            Assert.Equal(ViewStates.Visible, button.Visibility);
            phone.OnMain(() => button.PerformClick());
            // The unit's state flips only when the click's request reaches it, so this waits
            // instead of asserting at once.
            phone.WaitUntil(() => (bool)phone.Unit.State["CameraReversed"]);
        }, null, "--product", "SOLSARA-5P", "--serial", "53000001KO0001", "--version", "1.2.3");

        [Fact]
        public void The_rear_camera_the_unit_reports_shows_its_frames() => Phone.Run(async phone =>
        {
            var camera = OpenCamera(phone);
            // The rear cell is enabled because the unit reports a rear camera.
            Assert.True(phone.OnMain(() => camera.FindByName<DeepCell>("deepRearCamera").IsEnabled));
            var rear = Push<RearCameraPage>(phone, camera, "deepRearCamera");
            var image = phone.OnMain(() => Platform.GetRenderer(rear).FindViewById<CameraImageView>(Resource.Id.idImageView));
            Assert.NotNull(image.Drawable);
            phone.WaitUntil(() => Frames(phone, "image_rear.jpg") >= 2);
        });

        /// <summary>A drag from fromY to toY in moves of at most perMove pixels each.</summary>
        static void Drag(Phone phone, Page page, float fromY, float toY, float perMove)
        {
            // The renderer is fetched once, so every event in one drag goes to the same view.
            var renderer = phone.OnMain(() => Platform.GetRenderer(page));
            phone.OnMain(() => renderer.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 10, fromY, 0)));
            // Each move steps toward toY by at most perMove, so the last step may be shorter. For
            // example, 100 to 125 with 25 is one move, and 300 to 310 with 1 is ten moves. When
            // fromY equals toY, only Down and Up are sent.
            for (var y = fromY; y != toY;)
            {
                y += Math.Clamp(toY - y, -perMove, perMove);
                // The lambda reads y when OnMain runs it, which is during this loop pass.
                phone.OnMain(() => renderer.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Move, 10, y, 0)));
            }
            phone.OnMain(() => renderer.OnTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 10, toY, 0)));
        }

        /// <summary>A line page: drags (from, to, value shown) move its line; on return the value is kept.</summary>
        static void EditLine<T>(Phone phone, string cell, int textId, int start, params (float from, float to, float perMove, int shown)[] drags) where T : Page
        {
            var camera = OpenCamera(phone);
            var page = Push<T>(phone, camera, cell);
            var text = phone.OnMain(() => Platform.GetRenderer(page).FindViewById<Android.Widget.TextView>(textId));
            // The value is shown padded with one space on each side, for example " 110 ".
            Assert.Equal($" {start} ", text.Text);
            foreach (var (from, to, perMove, shown) in drags)
            {
                Drag(phone, page, from, to, perMove);
                Assert.Equal($" {shown} ", text.Text);
            }

            phone.Back();
            phone.WaitFor("page: CameraPage");
            // The cell on the camera page must show the last dragged value once the line page is
            // left.
            Assert.Equal(drags.Last().shown.ToString(), phone.OnMain(() => camera.FindByName<DeepCell>(cell).ValueName));
        }

        [Fact]
        public void A_drag_moves_the_horizon_line_a_step_per_5_pixels_within_range_also_in_1_pixel_moves_and_it_is_kept_on_return() => Phone.Run(async phone =>
        {
            // 25 px is five 5-pixel steps, so 110 becomes 115. Ten 1-pixel moves still add up to
            // two steps, so it becomes 117. A 500 px drag would go far past 128, the VanishLine
            // maximum, and stops there.
            EditLine<HorizonLinePage>(phone, "deepHorizonLine", Resource.Id.idTextView, 110, (100, 125, 25, 115), (300, 310, 1, 117), (100, 600, 500, 128));
            Assert.Equal(128, phone.Category._Settings.SOLSARA.VanishLine);
        });

        [Fact]
        public void A_drag_moves_the_hood_line_down_to_160_and_it_is_kept_on_return() => Phone.Run(async phone =>
        {
            // A 200 px upward drag in one move leaves the hood line at 160, and that value is what
            // gets saved.
            EditLine<HoodLinePage>(phone, "deepHoodLine", Resource.Id.txtView, 200, (500, 300, 200, 160));
            Assert.Equal(160, phone.Category._Settings.SOLSARA.HoodLine);
        });
    }
}
