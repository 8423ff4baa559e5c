/*
 * Tracks which body-part images the user has tapped, keeping their StyleId values in SelectedValue
 * as one underscore-separated string. Each tap toggles an image's opacity, and full opacity after
 * the tap marks that part as selected. The handler then adds or removes the image's id and raises
 * SelectedValueChanged. IsHalf is a bindable flag stored through IsHalfProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.CustomComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HumanBodyView : ContentView
    {
        public static readonly BindableProperty IsHalfProperty = BindableProperty.Create("IsHalf", typeof(bool), typeof(HumanBodyView), null, BindingMode.OneWay);

        public HumanBodyView()
        {
            InitializeComponent();
        }

        private void OnImageTapped(object sender, EventArgs e)
        {
            var image = (Image)sender;
            // An opacity of exactly 1.0 becomes 0.5 and any other value becomes 1, so repeated
            // taps alternate.
            image.Opacity = (image.Opacity == 1.0) ? 0.5f : 1;
            bool selected = image.Opacity == 1.0;
            string tappedImageValue = image.StyleId;
            if (selected)
            {
                if (string.IsNullOrWhiteSpace(SelectedValue))
                {
                    SelectedValue = tappedImageValue;
                }
                else
                {
                    SelectedValue = SelectedValue + "_" + tappedImageValue;
                }
            }
            else
            {
                if (SelectedValue != null)
                {
                    // Example: "arm_leg" with "arm" untapped splits to [arm, leg], drops "arm" and
                    // joins back to "leg". Only the first matching id is removed.
                    var ids = new List<string>(SelectedValue.Split('_'));
                    ids.Remove(tappedImageValue);
                    SelectedValue = string.Join("_", ids);
                    if (string.IsNullOrWhiteSpace(SelectedValue))
                    {
                        // An empty result becomes null, so callers see null rather than "" when
                        // nothing is selected.
                        SelectedValue = null;
                    }
                }
            }
            // Raised after every tap, including a deselect that changed nothing because
            // SelectedValue was already null.
            this.SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectedValueChanged;

        public bool IsHalf
        {
            get { return (bool)GetValue(IsHalfProperty); }
            set { SetValue(IsHalfProperty, value); }
        }

        /// <summary>
        /// Plain auto-property: setting it directly raises no event and no property-change
        /// notification.
        /// </summary>
        public string SelectedValue { get; set; }
    }
}
