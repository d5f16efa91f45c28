using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using CommunityToolkit.Maui.Core.Views;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Graphics;
using TelviNix.Mobile.UI.Controls;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// Hosts the signature pad of 005 (SignatureControl) on an Android screen: the pad is laid out at
    /// the screen's width, and each stroke touched on this view becomes a line drawn on the pad.
    /// </summary>
    public class SignaturePad : FrameLayout
    {
        private const double HeightDp = 200;
        private DrawingLine currentLine;

        public SignaturePad(Context context) : this(context, null)
        {
        }

        public SignaturePad(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var metrics = context.Resources.DisplayMetrics;
            var bounds = new Rect(0, 0, metrics.WidthPixels / metrics.Density, HeightDp);
            Control.Layout(bounds);
            DrawingView.Layout(bounds);
        }

        public SignatureControl Control { get; } = new SignatureControl();

        private DrawingView DrawingView => (DrawingView)Control.FindByName("SignatureDrawingView");

        /// <summary>
        /// A stroke runs from the touch down through its moves to the touch up, in pixels; the pad
        /// takes it in device-independent units.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var density = Context.Resources.DisplayMetrics.Density;
            var point = new PointF(e.GetX() / density, e.GetY() / density);
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    currentLine = new DrawingLine { LineColor = DrawingView.LineColor, LineWidth = DrawingView.LineWidth, Points = { point } };
                    break;
                case MotionEventActions.Move:
                    currentLine?.Points.Add(point);
                    break;
                case MotionEventActions.Up when currentLine != null:
                    currentLine.Points.Add(point);
                    DrawingView.OnDrawingLineCompleted(currentLine);
                    currentLine = null;
                    break;
            }

            return true;
        }
    }
}
