/*
 * Draws a scratch card on an off-screen bitmap and lets the user erase it by touch. When the view
 * gets its size, the bitmap is sized from the control's dp width and height. It is then painted
 * with a background drawable, a title image, two date lines and three recap lines. Product and
 * provider images are downloaded afterwards and drawn onto the same bitmap when they arrive.
 * Touches erase pixels in that bitmap and OnDraw copies it to the screen. After each move or lift,
 * the share of transparent sampled pixels goes to the control's Percent, while IsScratching tracks
 * whether a finger is down.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Bill.Controls;
using Bill.Droid.Helpers;
using Rectangle = Xamarin.Forms.Rectangle;
using Color = Xamarin.Forms.Color;
using System.Threading.Tasks;
using Bill.Utils.Helpers;

namespace Bill.Droid.Renderer.Scratching
{
    public class ScratchView : View
    {
        readonly ScratchControl _scratchControl;
        Path _drawPath;
        Paint _drawPaint, _canvasPaint;
        Canvas _drawCanvas;
        /// <summary>
        /// Holds the whole card. Everything drawn or erased goes into it through _drawCanvas, and
        /// OnDraw only copies it to the screen.
        /// </summary>
        Bitmap _canvasBitmap;


        public ScratchView(Context context, ScratchControl scratchView) : base(context)
        {
            _scratchControl = scratchView;
            Start();
        }

        /// <summary>
        /// Sets up a thin 2 dp red stroke paint. OnTouchEvent replaces its width, cap and transfer
        /// mode on the first touch.
        /// </summary>
        void Start()
        {
            _drawPath = new Path();
            _drawPaint = new Paint();
            _drawPaint.Color = Android.Graphics.Color.Red;
            _drawPaint.AntiAlias = true;
            _drawPaint.StrokeWidth = 2 * Resources.DisplayMetrics.Density;
            _drawPaint.SetStyle(Paint.Style.Stroke);
            _drawPaint.StrokeJoin = Paint.Join.Round;
            _drawPaint.StrokeCap = Paint.Cap.Round;

            _canvasPaint = new Paint { Dither = true };
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // Any exception ends the drawing silently, leaving the card with whatever was drawn
            // before the failure.
            try
            {
                if (_scratchControl is null)
                    return;

                // The size comes from the control's dp dimensions converted to pixels, not from w
                // and h.
                _canvasBitmap = Bitmap.CreateBitmap(_scratchControl.Width.DpToPixels(), _scratchControl.Height.DpToPixels(), Bitmap.Config.Argb8888);
                _drawCanvas = new Canvas(_canvasBitmap);
                _drawCanvas.DrawColor(Android.Graphics.Color.White);

                // Background image
                int resID1 = Context.Resources.GetIdentifier(_scratchControl.BackgroundImage.ToLower(), "drawable", Context.PackageName);
                // The drawable is looked up by the lowercased BackgroundImage name, because
                // Android resource names are lowercase. A name with no match gives id 0.
                Bitmap bitmap1 = BitmapFactory.DecodeResource(Context.Resources, resID1);
                _drawCanvas.DrawBitmap(bitmap1, 0, 0, _canvasPaint);

                // Title Image
                Bitmap bitmapTitle = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.titre);
                // The title image is stretched into TitleImageBounds, which RectangleToRect scales
                // from dp to pixels.
                _drawCanvas.DrawBitmap(bitmapTitle, null, RectangleToRect(ScratchControl.TitleImageBounds), _canvasPaint);

                Paint paintDate = new Paint();

                // Date
                paintDate.SetARGB(255, (int)ScratchControl.TextColor.R, (int)ScratchControl.TextColor.G, (int)ScratchControl.TextColor.B);
                paintDate.TextAlign = Paint.Align.Center;
                paintDate.TextSize = (float)(10 * App.Density);
                // Both date lines are centred horizontally, with baselines at 75 dp and 90 dp.
                _drawCanvas.DrawText(_scratchControl.DateFormated, _drawCanvas.Width / 2, 75.DpToPixels(), paintDate);
                _drawCanvas.DrawText(_scratchControl.DateYears, _drawCanvas.Width / 2, 90.DpToPixels(), paintDate);

                // Recap
                paintDate.TextAlign = Paint.Align.Left;
                paintDate.TextSize = (float)(10 * App.Density);
                var middleXPosition = _drawCanvas.Width / 2;
                // Recap lines start at 50 px plus 25 dp, which is 100 px on a density of 2. Their
                // baselines are 10 dp apart, starting at 190 dp.
                _drawCanvas.DrawText(_scratchControl.TextLigne1, 50 + 25.DpToPixels(), 190.DpToPixels(), paintDate);
                _drawCanvas.DrawText(_scratchControl.TextLigne2, 50 + 25.DpToPixels(), 200.DpToPixels(), paintDate);
                _drawCanvas.DrawText(_scratchControl.ProductName, 50 + 25.DpToPixels(), 210.DpToPixels(), paintDate);
                middleXPosition = _drawCanvas.Width / 2;
                // Image anchor: the centre of the width, 35 dp below the vertical centre. The
                // product image is centred 12 dp above the anchor and is 70 dp tall. The provider
                // image is centred 25 dp from the left edge and 50 dp below the anchor, and is 20
                // dp tall.
                var middleYPosition = _drawCanvas.Height / 2 + 35.DpToPixels();

                // Both images are downloaded in the background and drawn when they arrive. An
                // empty URL skips that image.
                if(!string.IsNullOrEmpty(_scratchControl.ProductImageUrl))
                    GenerateImageFromUrl(_scratchControl.ProductImageUrl, middleXPosition, middleYPosition - 12.DpToPixels(), 70.DpToPixels());
                if (!string.IsNullOrEmpty(_scratchControl.ProviderImageUrl))
                {
                    var middleXPos = 25.DpToPixels();
                    var middleYPos = middleYPosition + 50.DpToPixels();

                    var imageSize = 20.DpToPixels();

                    GenerateImageFromUrl(_scratchControl.ProviderImageUrl, middleXPos, middleYPos, imageSize);
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Runs after the download finishes, possibly long after OnSizeChanged has returned.
        /// Drawing onto the bitmap covers anything already scratched at that spot, and Invalidate
        /// shows the result. A failed download or drawing error ends quietly.
        /// </summary>
        private async void GenerateImageFromUrl(string imageUrl, int middleXPosition, int middleYPosition, int height)
        {
            var bitmap = await GetBitmapFromURL(imageUrl);

            if (bitmap == null)
                return;

            try
            {
                float aspectRatio = bitmap.Height / (float)bitmap.Width;
                // Keeps the aspect ratio at the requested height. A 200×100 image at height 70
                // gives a ratio of 0.5 and a width of 140.
                var width = Convert.ToInt32(Math.Round(height / aspectRatio));
                Bitmap bitmapResized = Bitmap.CreateScaledBitmap(bitmap, width, height, false);

            
                if (_drawCanvas != null)
                {
                    // Centres the scaled image on the given point. A 140 px wide image starts 70
                    // px left of middleXPosition.
                    var xpos = middleXPosition - bitmapResized.Width / 2;
                    var ypos = middleYPosition - bitmapResized.Height / 2;
                    _drawCanvas.DrawBitmap(bitmapResized, xpos, ypos, _canvasPaint);
                    Invalidate();
                }

                bitmapResized.Dispose();
                bitmapResized = null;
            }
            catch{
                return;
            }

            bitmap.Dispose();
            bitmap = null;
        }


        public async Task<Bitmap> GetBitmapFromURL(string src)
        {
            try
            {
                // The blocking HTTP connection and decode run on a thread-pool task. Any failure
                // returns null, which GenerateImageFromUrl treats as no image.
                var result = await Task.Factory.StartNew(() =>
                {
                    var url = new Java.Net.URL(src);
                    var connection = (Java.Net.HttpURLConnection)url.OpenConnection();
                    connection.DoInput = true;
                    connection.Connect();
                    return BitmapFactory.DecodeStream(connection.InputStream);
                });
                return result;
            }
            catch
            {
                return null;
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The stored card is drawn first, then the in-progress path with the current paint.
            canvas.DrawBitmap(_canvasBitmap, 0, 0, _canvasPaint);
            canvas.DrawPath(_drawPath, _drawPaint);
        }

        /// <summary>
        /// Returning true for Down keeps Move and Up events coming to this view. Other actions
        /// return false and cause no redraw.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var touchX = e.GetX();
            var touchY = e.GetY();
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _drawPaint.Color = Android.Graphics.Color.Red;
                    // From the first touch on, strokes use Clear mode, which turns covered pixels
                    // fully transparent. Strokes are 25 dp wide with square caps.
                    _drawPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
                    SetLayerType(LayerType.Software, null);
                    _drawPaint.StrokeWidth = 25 * Resources.DisplayMetrics.Density;
                    _drawPaint.StrokeCap = Paint.Cap.Square;
                    _drawPath.MoveTo(touchX, touchY);
                    _scratchControl.IsScratching = true;
                    break;
                case MotionEventActions.Move:
                    _drawPath.LineTo(touchX, touchY);
                    // The path holds every point since Down and is drawn again whole on each move.
                    // Clearing pixels that are already clear changes nothing.
                    _drawCanvas.DrawPath(_drawPath, _drawPaint);
                    _scratchControl.IsScratching = true;
                    GetPercentTransparent();
                    break;
                case MotionEventActions.Up:
                    // The 0.01 px extension gives a tap without movement a segment to draw before
                    // the path is reset for the next stroke.
                    _drawPath.LineTo(touchX + 0.01f, touchY + 0.01f);
                    _drawCanvas.DrawPath(_drawPath, _drawPaint);
                    _drawPath.Reset();
                    GetPercentTransparent();
                    _scratchControl.IsScratching = false;
                    break;
                default:
                    return false;
            }
            Invalidate();
            return true;
        }

        /// <summary>
        /// Samples one pixel every 20 px in each direction and reports the transparent share as a
        /// whole percent. A 400×300 px bitmap gives 20×15 = 300 samples, and 150 cleared samples
        /// give 50. Integer division drops partial steps, so a 410 px width still gives 20 columns.
        /// </summary>
        public void GetPercentTransparent()
        {
            int gap = 20;
            var width = System.Convert.ToUInt32((int)_canvasBitmap.GetBitmapInfo().Width / gap);
            var height = System.Convert.ToUInt32((int)_canvasBitmap.GetBitmapInfo().Height / gap);
            var area = width * height;

            int clearCounter = 0;

            for (int y = 0; y < width; y++)
            {
                for (int x = 0; x < height; x++)
                {
                    // Compares the sampled ARGB value with fully transparent. Only erased pixels
                    // reach that value, because the card starts filled with opaque white.
                    if (_canvasBitmap.GetPixel(y * gap, x * gap) == (int)Android.Graphics.Color.Transparent)
                    {
                        clearCounter++;
                    }
                }
            }

            // Convert.ToInt32 rounds the float to the nearest whole number, and a value of exactly
            // 12.5 goes to the even 12.
            _scratchControl.Percent = System.Convert.ToInt32(((clearCounter * 100) / (float)area));
            System.Console.WriteLine(_scratchControl.Percent);
        }


        private Android.Graphics.Rect RectangleToRect(Rectangle rectangle)
        {
            // Each edge is multiplied by App.Density and truncated, so a left of 10 at density
            // 2.75 becomes 27.
            return new Android.Graphics.Rect((int)(rectangle.Left * App.Density), (int)(rectangle.Top * App.Density), (int)(rectangle.Right * App.Density), (int)(rectangle.Bottom * App.Density));
        }
    }
}
