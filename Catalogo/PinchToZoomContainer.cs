/*
 * Pinch-to-zoom wrapper. When a pinch starts, it sets the content's anchor to the pinch origin.
 * Each running update then multiplies the current scale, which is clamped between 1 and 4. The
 * scale reached stays in place after the gesture ends.
 */
using System;
using Xamarin.Forms;

namespace Catalogo
{
    /// <summary>
    /// Scales its Content with a pinch, from 1 up to EscalaMaxima, around the pinch point.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        const double EscalaMaxima = 4;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    Content.AnchorX = e.ScaleOrigin.X;
                    Content.AnchorY = e.ScaleOrigin.Y;
                    break;
                case GestureStatus.Running:
                    // For example, scale 3 with an update of 1.5 gives 4.5, which is kept at 4,
                    // and scale 1 with an update of 0.5 stays at 1.
                    Content.Scale = Math.Min(Math.Max(Content.Scale * e.Scale, 1), EscalaMaxima);
                    break;
            }
        }
    }
}
