// Stand-in for SkiaSharp.Views.Forms.SKCanvasView and SKPaintSurfaceEventArgs of the
// SkiaSharp.Views.Forms package. The view owns a raster SkiaSharp surface the size of its layout
// (one pixel per unit, there being no screen density) and raises PaintSurface for the app to draw
// on it whenever it gets a new size or InvalidateSurface is called.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        SKSurface _surface;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Draws the view again: raises PaintSurface on a surface of the view's size.</summary>
        public void InvalidateSurface()
        {
            var width = (int)Math.Ceiling(Width);
            var height = (int)Math.Ceiling(Height);
            if (width <= 0 || height <= 0 || PaintSurface == null)
                return;

            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            if (_surface == null || _surface.Canvas.DeviceClipBounds.Width != width || _surface.Canvas.DeviceClipBounds.Height != height)
            {
                _surface?.Dispose();
                _surface = SKSurface.Create(info);
            }

            PaintSurface(this, new SKPaintSurfaceEventArgs(_surface, info));
            _surface.Canvas.Flush();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}
