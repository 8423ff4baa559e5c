/*
 * Declares a view's four bindable properties, Progress, StrokeWidth and two colours, each CLR
 * property being a typed wrapper over GetValue and SetValue so that bindings, styles and XAML can
 * set them; the class itself draws nothing.
 */
using Xamarin.Forms;

namespace TalvaVio.Views
{
    /// <summary>
    /// A ring that shows how much of the wait is left; Progress runs from 0 to 1 and the ring
    /// goes from the start colour to the end colour.
    /// </summary>
    public class CircleCountdown : View
    {
        /// <summary>
        /// Progress defaults to 0 and is created with no validate or coerce callback, so a value
        /// outside 0 to 1 is stored as set.
        /// </summary>
        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(nameof(Progress), typeof(double), typeof(CircleCountdown), 0d);

        /// <summary>
        /// A new ring has a stroke width of 1.
        /// </summary>
        public static readonly BindableProperty StrokeWidthProperty =
            BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(CircleCountdown), 1d);

        /// <summary>
        /// Both colours default to Color.Default.
        /// </summary>
        public static readonly BindableProperty ProgressStartColorProperty =
            BindableProperty.Create(nameof(ProgressStartColor), typeof(Color), typeof(CircleCountdown), Color.Default);

        public static readonly BindableProperty ProgressEndColorProperty =
            BindableProperty.Create(nameof(ProgressEndColor), typeof(Color), typeof(CircleCountdown), Color.Default);

        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }

        public double StrokeWidth
        {
            get => (double)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        public Color ProgressStartColor
        {
            get => (Color)GetValue(ProgressStartColorProperty);
            set => SetValue(ProgressStartColorProperty, value);
        }

        public Color ProgressEndColor
        {
            get => (Color)GetValue(ProgressEndColorProperty);
            set => SetValue(ProgressEndColorProperty, value);
        }
    }
}
