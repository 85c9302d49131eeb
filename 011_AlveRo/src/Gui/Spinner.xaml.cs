/*
 * Draws a ring of fading circles on a canvas and rotates it on a dispatcher timer, with an
 * optional percentage text in the middle. Every dependency property shares one change callback
 * that rebuilds the whole canvas through InitCanvas, which also runs when the canvas loads.
 * InitCanvas stops the timer, redraws, and restarts it only while the control is visible.
 * Visibility changes and unloading also start or stop it. Start and Stop attach and detach the
 * Tick handler as well as starting and stopping the timer, so each Start adds one handler and each
 * Stop removes one.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Ellipse = System.Windows.Shapes.Ellipse;
#endregion

namespace AlveRo.Gui
{
    public partial class Spinner
    {
        #region Dependency Properties

        /// <summary>
        /// Diameter is the width of the ring the circle positions lie on. The canvas is Diameter +
        /// CircleSize on each side so circles on the edge fit, and the percentage font size is
        /// Diameter / 6.
        /// </summary>
        public static readonly DependencyProperty DiameterProperty =
            DependencyProperty.Register("Diameter", typeof(double), typeof(Spinner),
            new FrameworkPropertyMetadata((double)100, OnSpinnerParametersChanged));

        public static readonly DependencyProperty CircleSizeProperty =
            DependencyProperty.Register("CircleSize", typeof(double), typeof(Spinner),
            new FrameworkPropertyMetadata((double)20, OnSpinnerParametersChanged));

        public static readonly DependencyProperty CircleColorProperty =
            DependencyProperty.Register("CircleColor", typeof(SolidColorBrush), typeof(Spinner),
            new FrameworkPropertyMetadata(Brushes.DeepSkyBlue, OnSpinnerParametersChanged));

        /// <summary>
        /// The ring is divided into NumberOfCircles + 1 equal slots and only NumberOfCircles are
        /// filled, leaving one gap. The default 9 gives 36 degree slots.
        /// </summary>
        public static readonly DependencyProperty NumberOfCirclesProperty =
            DependencyProperty.Register("NumberOfCircles", typeof(int), typeof(Spinner),
            new FrameworkPropertyMetadata((int)9, OnSpinnerParametersChanged));

        /// <summary>
        /// Speed is the timer interval in milliseconds, so the default 75 advances the rotation
        /// about 13 times a second.
        /// </summary>
        public static readonly DependencyProperty SpeedProperty =
            DependencyProperty.Register("Speed", typeof(int), typeof(Spinner),
            new FrameworkPropertyMetadata((int)75, OnSpinnerParametersChanged));

        public static readonly DependencyProperty ShowProgressProperty =
            DependencyProperty.Register("ShowProgress", typeof(bool), typeof(Spinner),
            new FrameworkPropertyMetadata(true, OnSpinnerParametersChanged));

        public double Diameter
        {
            get => (double)GetValue(DiameterProperty);
            set => SetValue(DiameterProperty, value);
        }

        public double CircleSize
        {
            get => (double)GetValue(CircleSizeProperty);
            set => SetValue(CircleSizeProperty, value);
        }

        public SolidColorBrush CircleColor
        {
            get => (SolidColorBrush)GetValue(CircleColorProperty);
            set => SetValue(CircleColorProperty, value);
        }

        public int NumberOfCircles
        {
            get => (int)GetValue(NumberOfCirclesProperty);
            set => SetValue(NumberOfCirclesProperty, value);
        }

        public int Speed
        {
            get => (int)GetValue(SpeedProperty);
            set => SetValue(SpeedProperty, value);
        }

        public bool ShowProgress
        {
            get => (bool)GetValue(ShowProgressProperty);
            set => SetValue(ShowProgressProperty, value);
        }
        #endregion

        #region Members

        
        /// <summary>
        /// Assigned in the constructor after InitializeComponent, so InitCanvas, Start and Stop
        /// check it for null in case they run before that assignment.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer animationTimer = null;

        private double progress = 0;
        /// <summary>
        /// Progress is a plain CLR property, not a dependency property, so it raises no change
        /// callback and does not rebuild the canvas. The setter can be called from any thread
        /// because the text update is marshalled with Dispatcher.Invoke, which blocks until the UI
        /// thread has run it.
        /// </summary>
        public double Progress
        {
            get  => progress; 
            set
            {
                // Exact equality skips the dispatcher round trip when the same value is set again.
                if (progress == value)
                    return;
                progress = value;
                // Update the text on the dispatcher thread
                this.Dispatcher.Invoke(() =>
                {
                    // Do not show % at progress > 100%
                    progressBlock.Text = (progress > 0 && progress <= 100) ? ((int)(progress * 100)).ToString() +  " %" : string.Empty;
                    // Center the percentage value
                    double width = progressBlock.ActualWidth > 0 ? progressBlock.ActualWidth : progressBlock.FontSize;
                    double height = progressBlock.ActualHeight > 0 ? progressBlock.ActualHeight : progressBlock.FontSize;
                    // With Diameter 100, CircleSize 20 and a text 30 wide, the left edge is (120 -
                    // 30) / 2 = 45, centring the text on the 120-wide canvas.
                    progressBlock.SetValue(Canvas.LeftProperty, (Diameter + CircleSize - width) / 2);
                    progressBlock.SetValue(Canvas.TopProperty, (Diameter + CircleSize - height) / 2);
                });
            }
        }

        #endregion
        
        #region Events
        public Spinner()
        {
            InitializeComponent();
            IsVisibleChanged += OnVisibleChanged;
            // ContextIdle priority lets ticks run only after higher-priority dispatcher work such
            // as input and rendering. The interval uses Speed as it is at construction, and
            // InitCanvas refreshes it later.
            animationTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.ContextIdle, Dispatcher) { Interval = new TimeSpan(0, 0, 0, 0, Speed) };
        }

        private void InitCanvas()
        {
            Stop(); // allows changes of size
            if (animationTimer != null) animationTimer.Interval = new TimeSpan(0, 0, 0, 0, Speed);
            var iCircleSize = CircleSize;
            var brushFill = CircleColor;
            var iNumberOfCircles = NumberOfCircles;
            // The angular step between slots, for example 2π / 10 = 36 degrees for 9 circles.
            var angle = 2 * Math.PI / (iNumberOfCircles + 1);
            var radius = Diameter / 2;

            canvas.Height = Diameter + CircleSize;
            canvas.Width = Diameter + CircleSize;
            canvas.RenderTransformOrigin = new Point(0.5, 0.5);
            // Shifts the control up and left by half the diameter.
            Margin = new Thickness(-Diameter / 2, -Diameter / 2, 0, 0);

            canvas.Children.Clear();
            for (var i = 0; i < iNumberOfCircles; i++)
            {
                var item = new Ellipse
                {
                    Height = iCircleSize,
                    Width = iCircleSize,
                    Stretch = Stretch.Fill,
                    Fill = brushFill,
                    Opacity = 1.0 - (i * 1.0 / (iNumberOfCircles + 1.0))
                };
                // Angles start at π, so circle 0 sits at left = radius, top = 0, the top centre.
                // Each next circle is one step further round, and the results stay within 0 to
                // Diameter.
                item.SetValue(Canvas.LeftProperty, radius + Math.Sin(Math.PI + (i * angle)) * radius);
                item.SetValue(Canvas.TopProperty, radius + Math.Cos(Math.PI + (i * angle)) * radius);
                canvas.Children.Add(item);
            }

            progressBlock.Foreground = brushFill;
            // The percentage text takes the circle colour and scales with the diameter, 100 giving
            // font size about 16.7.
            progressBlock.FontSize = Diameter / 6;

            // Rebuilding while hidden leaves the timer stopped until OnVisibleChanged starts it.
            if (IsVisible) Start();
        }

        private void Start()
        {
            if (animationTimer != null)
            {
                animationTimer.Tick += OnAnimationTick;
                animationTimer.Start();
            }
        }

        private void Stop()
        {
            if (animationTimer != null)
            {
                animationTimer.Stop();
                animationTimer.Tick -= OnAnimationTick;
            }
        }

        private void OnAnimationTick(object sender, EventArgs e)
        {
            // Each tick turns the canvas by one slot, using integer division: 9 circles gives 36
            // degrees, 6 circles gives 360 / 7 = 51. The modulo keeps the angle within 0 to 359.
            spinnerRotate.Angle = (spinnerRotate.Angle + (360 / (NumberOfCircles + 1))) % 360;
        }

        private void OnCanvasLoaded(object sender, RoutedEventArgs e)
        {
            InitCanvas();
        }

        private void OnCanvasUnloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only acts when the new visibility value is a bool.
            if (!(e.NewValue is bool)) return;
            var bVisible = (bool)e.NewValue;
            if (bVisible)
                Start();
            else
                Stop();
        }

        private static void OnSpinnerParametersChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            // Any property change rebuilds all ellipses, resets colour and size, and restarts the
            // timer with the current Speed.
            if (dependencyObject is Spinner)
                ((Spinner)dependencyObject).InitCanvas();
        }
        #endregion
    }
}
