/*
 * Wraps a RadioView built in code with a Next button and a None tap target. Min, max and selected
 * values are stored here and passed on to the RadioView once it exists. Each radio change updates
 * the selection and re-evaluates whether Next is enabled. Taps on Next or None call whichever
 * callbacks the host has assigned.
 */
using TalvaVio.CustomComponents;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalvaVio.Resources;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeverityView : ContentView
    {
        RadioView _radioView;
        public delegate void OnNextButtonClickedDelegate();
        public delegate void OnNoneButtonClickedDelegate();
        public OnNextButtonClickedDelegate OnNextButtonClicked { get; set; }
        public OnNoneButtonClickedDelegate OnNoneButtonClicked { get; set; }
        public int InitialValue { get; set; } = -1;
        /// <summary>
        /// Starts at -1, the same as the InitialValue default, so Next begins disabled until a
        /// different choice arrives.
        /// </summary>
        int _selectedValue = -1;

        int _maxValue;
        public int MaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                if (_radioView != null)
                {
                    _radioView.MaxValue = value;
                }
            }
        }

        int _minValue;
        public int MinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                if (_radioView != null)
                {
                    _radioView.MinValue = value;
                }
            }
        }

        /// <summary>
        /// Setting this does not call SetNextButtonIsEnabled, so the button state changes only on a
        /// radio callback or an explicit call.
        /// </summary>
        public int SelectedValue
        {
            get => _selectedValue;
            set
            {
                _selectedValue = value;

                if (_radioView != null)
                {
                    _radioView.SelectedValue = value;
                }
            }
        }

        public SeverityView()
        {
            InitializeComponent();

            _radioView = new RadioView();
            _radioView.FacesImageVisible = true;
            _radioView.Title = AppResources.SeverityView_HowMuchPainAreYouExperiencing;
            _radioView.OnRadioButtonSelected += OnRadioButtonCheckedChange;
            _radioView.VerticalOptions = LayoutOptions.FillAndExpand;
            // Index 0 places the radio view ahead of the children declared in XAML.
            container.Children.Insert(0, _radioView);
        }

        public void SetNextButtonIsEnabled()
        {
            // Enabled only when the selection differs from InitialValue. For example, with
            // InitialValue -1, choosing 3 enables Next, and a selection of -1 disables it.
            NextButton.IsImageButtonEnabled = !(_selectedValue == InitialValue);
        }

        public void OnRadioButtonCheckedChange(int selectedValue)
        {
            _selectedValue = selectedValue;
            SetNextButtonIsEnabled();
        }

        private void NextButtonClickedEvent(object sender, EventArgs args)
        {
            // Clicks are ignored while the selection still equals InitialValue.
            if (!NextButton.IsImageButtonEnabled)
            {
                return;
            }

            // Both callbacks are optional, so a null one is skipped silently.
            if (OnNextButtonClicked != null)
            {
                OnNextButtonClicked();
            }
        }

        private void None_Tapped(object sender, EventArgs e)
        {
            if (OnNoneButtonClicked != null)
            {
                OnNoneButtonClicked();
            }
        }
    }
}
