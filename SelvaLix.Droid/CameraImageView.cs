/*
 * Draws overlay lines on top of a camera image: yellow guide lines for a vertical range with a
 * dashed midline, and a red selectable line. Renderers set the public fields before the image
 * arrives. Each SetImageBitmap call with a bitmap and each SetUserLine call invalidates the view,
 * so OnDraw repaints the overlays in view coordinates using the vertical scale of the image
 * matrix.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace SelvaLix.Droid
{
    public class CameraImageView : ImageView
    {
        /// <summary>
        /// VerticalMin and VerticalMax are unscaled values; OnDraw multiplies them by the type
        /// ratio and by the image's Y scale.
        /// </summary>
        public int VerticalMin;
        public int VerticalMax;
        /// <summary>
        /// Selects the ratio in OnDraw: 2 gives 2.125, 3 gives 2.666, and any other value gives
        /// 2.0.
        /// </summary>
        public int MType;
        public bool useSelectLine;
        public bool useGuideLine;
        public bool useMidLine;
        /// <summary>
        /// Unlike VerticalMin and VerticalMax, this value is already ratio-scaled, so only the
        /// image's Y scale is applied when it is drawn.
        /// </summary>
        public int SetRedLine;
        int LineStrokeWidth = 3;

        public CameraImageView(Context context) : base(context, null)
        {
        }

        public CameraImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CameraImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            Paint paint = new Paint();
            //  여백을 채운 모양
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = LineStrokeWidth;

            var drawable = this.Drawable;
            if (drawable != null)
            {
                var bounds = drawable.Bounds;
                // An Android matrix holds nine values; MscaleY indexes the vertical scale applied
                // when the bitmap is fitted to the view.
                float[] mMatrixValues = new float[9];
                ImageMatrix.GetValues(mMatrixValues);

                float fRatio = 2.0f;
                if (MType == 2)
                    fRatio = 2.125f;
                else if (MType == 3)
                    fRatio = 2.666f;
                else
                    fRatio = 2.0f;

                if (useGuideLine)
                {
                    paint.Color = Color.Yellow;
                    // A zero bound means the range is not set, so no guide lines are drawn.
                    if (this.VerticalMin != 0 && this.VerticalMax != 0)
                    {
                        // Example: VerticalMin 100, MType 2 and Y scale 0.5 put the line at 100 *
                        // 2.125 * 0.5 = 106.25 pixels from the top.
                        canvas.DrawLine(0, VerticalMin * fRatio * mMatrixValues[Matrix.MscaleY], Width,
                            VerticalMin  * fRatio * mMatrixValues[Matrix.MscaleY], paint);
                        canvas.DrawLine(0, VerticalMax * fRatio* mMatrixValues[Matrix.MscaleY], Width,
                            VerticalMax * fRatio * mMatrixValues[Matrix.MscaleY], paint);

                        // This is integer division; min 100 and max 201 give 101 / 2 + 100 = 150.
                        var midHoodline = (VerticalMax - VerticalMin) / 2 + VerticalMin;
                        var path = new Android.Graphics.Path();
                        path.MoveTo(0, midHoodline * fRatio * mMatrixValues[Matrix.MscaleY]);
                        // Because the control point equals the start point, QuadTo draws a
                        // straight dashed segment across the full width.
                        path.QuadTo(0, midHoodline * fRatio * mMatrixValues[Matrix.MscaleY], Width,
                            midHoodline * fRatio * mMatrixValues[Matrix.MscaleY]);
                        Android.Graphics.Paint pathPaint = new Android.Graphics.Paint();
                        pathPaint.Color = Color.Yellow;
                        pathPaint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                        pathPaint.SetPathEffect(new DashPathEffect(new float[] { 10, 10 }, 0));
                        canvas.DrawPath(path, pathPaint);
                    }
                }
                if (useSelectLine)
                {
                    paint.Color = Color.Red;
                    canvas.DrawLine(0, SetRedLine* mMatrixValues[Matrix.MscaleY], Width, SetRedLine * mMatrixValues[Matrix.MscaleY], paint);
                }
            }
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            // A null bitmap is ignored, so the previous image stays on screen.
            if (bm != null)
            {
                base.SetImageBitmap(bm);
                this.Invalidate();
            }
        }

        int ConvertPixelsToDp(float pixelValue)
        {
            var dp = (int)(pixelValue / Resources.DisplayMetrics.Density);
            return dp;
        }

        public void SetUserLine(int nLine)
        {
            SetRedLine = nLine;
            this.Invalidate();
        }
    }
}
