using System;
using System.Windows;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Extension method for ensusing that a <see cref="Window"/> remains inside the working area of a <see cref="Screen"/>.
    /// </summary>
    public static class ScreenExtensions
    {
        /// <summary>
        /// All window positions that are outside the current bounds of the screen will be set to the nearest bounds.
        /// </summary>
        /// <param name="window"></param>
        public static void UpdateScreenPosition(this Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            // Left and Top both at 0 are treated as never positioned. For example, a 1920-wide
            // primary screen and an 800-wide window give Left 560.
            if (window.Left == 0 && window.Top == 0)
            {
                var primaryScreenWidth = SystemParameters.PrimaryScreenWidth;
                var primaryScreenHeight = SystemParameters.PrimaryScreenHeight;
                var width = window.Width;
                var height = window.Height;
                window.Left = primaryScreenWidth / 2 - width / 2;
                window.Top = primaryScreenHeight / 2 - height / 2;
            }
            else
            {
                var handle = window.EnsureHandle();
                // Screen.FromHandle needs the native handle to pick the monitor holding the
                // window.
                var ourScreen = Screen.FromHandle(handle);

                // The working area is in device pixels; convert it to the window's device-independent units.
                var source = PresentationSource.FromVisual(window);
                var fromDevice = source?.CompositionTarget?.TransformFromDevice ?? System.Windows.Media.Matrix.Identity;
                var workingArea = new Rect(
                    fromDevice.Transform(new Point(ourScreen.WorkingArea.Left, ourScreen.WorkingArea.Top)),
                    fromDevice.Transform(new Point(ourScreen.WorkingArea.Right, ourScreen.WorkingArea.Bottom)));

                bool leftInBounds = (window.Left >= workingArea.Left);
                bool topInBounds = (window.Top >= workingArea.Top);
                bool bottomInBounds = ((window.Top + window.Height) <= workingArea.Bottom);
                bool rightInBounds = ((window.Left + window.Width) <= workingArea.Right);

                if (leftInBounds && topInBounds && bottomInBounds && rightInBounds)
                    return; // all window positions are in bound, we're all good.

                //fix issues
                if (!leftInBounds)
                    window.Left -= (window.Left - workingArea.Left); //calc movement

                if (!topInBounds)
                    window.Top -= (window.Top - workingArea.Top); //calc movement

                // When a window is taller than the working area, this bottom correction runs after
                // the top one and decides the final Top.
                if (!bottomInBounds)
                    window.Top -= (window.Top + window.Height - workingArea.Bottom); //calc movement

                // When a window is wider than the working area, this right correction runs last
                // and decides the final Left.
                if (!rightInBounds)
                    window.Left -= (window.Left + window.Width - workingArea.Right); //calc movement
            }
        }
    }
}
