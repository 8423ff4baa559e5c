/*
 * A reusable button-like view that exposes icon, text, font size, background colour, label colour
 * and an enabled flag as bindable properties. Each CLR property only forwards to SetValue or
 * GetValue, so values set in markup, in code or through data binding all land in the same bindable
 * store and raise change notification. The constructor loads the view's compiled XAML.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.CustomComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageButtonV2 : ContentView
    {
        public static readonly BindableProperty ButtonIconProperty = BindableProperty.Create("ButtonIcon", typeof(string), typeof(ImageButtonV2), default(string));
        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create("ButtonText", typeof(string), typeof(ImageButtonV2), default(string));
        /// <summary>
        /// The literal 17 is converted so the boxed default is a double, matching the property's
        /// declared type.
        /// </summary>
        public static readonly BindableProperty ButtonFontSizeProperty = BindableProperty.Create("ButtonFontSize", typeof(double), typeof(ImageButtonV2), Convert.ToDouble(17));
        /// <summary>
        /// This default is read once, when the static fields are initialised on first use of the
        /// type, so Application.Current must already exist and hold a Color under "PrimaryColor" or
        /// that first use throws.
        /// </summary>
        public static readonly BindableProperty BgColorProperty = BindableProperty.Create("BgColor", typeof(Color), typeof(ImageButtonV2), (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"]);
        public static readonly BindableProperty LabelTextColorProperty = BindableProperty.Create("LabelTextColor", typeof(Color), typeof(ImageButtonV2), Color.White);
        /// <summary>
        /// Defaults to enabled, so the flag only needs setting to turn the button off.
        /// </summary>
        public static readonly BindableProperty IsImageButtonEnabledProperty = BindableProperty.Create("IsImageButtonEnabled", typeof(bool), typeof(ImageButtonV2), true);

        public string ButtonIcon
        {
            set => SetValue(ButtonIconProperty, value);
            get => (string)GetValue(ButtonIconProperty);
        }

        public string ButtonText
        {
            set => SetValue(ButtonTextProperty, value);
            get => (string)GetValue(ButtonTextProperty);
        }

        public double ButtonFontSize
        {
            set => SetValue(ButtonFontSizeProperty, value);
            get => (double)GetValue(ButtonFontSizeProperty);
        }

        public Color BgColor
        {
            set => SetValue(BgColorProperty, value);
            get => (Color)GetValue(BgColorProperty);
        }

        public Color LabelTextColor
        {
            set => SetValue(LabelTextColorProperty, value);
            get => (Color)GetValue(LabelTextColorProperty);
        }

        public bool IsImageButtonEnabled
        {
            set => SetValue(IsImageButtonEnabledProperty, value);
            get => (bool)GetValue(IsImageButtonEnabledProperty);
        }

        public ImageButtonV2()
        {
            // Must run first so the elements declared in the XAML exist before anything touches
            // them.
            InitializeComponent();
        }
    }
}
