/*
 * Shows a scale of eleven radio buttons for the values 0 to 10, with a title and an optional faces
 * image, and keeps the chosen value as an int where -1 means nothing is chosen. MinValue and
 * MaxValue decide which buttons are enabled. Setting SelectedValue in code changes which button is
 * checked, while the checked handler validates the user's choice against the same bounds. A choice
 * that passes is reported through OnRadioButtonSelected; a choice that fails is undone.
 */
using TalvaVio.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalvaVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadioView : ContentView
    {
        public delegate void OnRadioButtonSelectedDelegate(int selectedValue);
        /// <summary>
        /// Called only from the checked handler with the newly accepted value. Setting
        /// SelectedValue in code does not call it directly.
        /// </summary>
        public OnRadioButtonSelectedDelegate OnRadioButtonSelected { get; set; }

        private int _maxValue = 0;

        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                // The button states are rebuilt from scratch on each set, so MinValue and MaxValue
                // can be assigned in either order. Only the state after the last assignment
                // matters.
                SetMinMaxValues();
            }
        }

        private int _minValue = 0;
        public int MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
                SetMinMaxValues();
            }
        }

        /// <summary>
        /// Starts at -1, so no value is selected until one is set or picked.
        /// </summary>
        private int _selectedValue = -1;
        public int SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                // The field is assigned before any button is checked. If checking a button raises
                // the checked handler, the handler then sees classId equal to SelectedValue and
                // returns without invoking the callback.
                _selectedValue = value;
                // Every button is cleared first, so at most one stays checked after the switch.
                zero.IsChecked = one.IsChecked = two.IsChecked = three.IsChecked =
                   four.IsChecked = five.IsChecked = six.IsChecked = seven.IsChecked =
                   eight.IsChecked = nine.IsChecked = ten.IsChecked = false;

                switch (value)
                {
                    case 0:
                        zero.IsChecked = true;
                        break;
                    case 1:
                        one.IsChecked = true;
                        break;
                    case 2:
                        two.IsChecked = true;
                        break;
                    case 3:
                        three.IsChecked = true;
                        break;
                    case 4:
                        four.IsChecked = true;
                        break;
                    case 5:
                        five.IsChecked = true;
                        break;
                    case 6:
                        six.IsChecked = true;
                        break;
                    case 7:
                        seven.IsChecked = true;
                        break;
                    case 8:
                        eight.IsChecked = true;
                        break;
                    case 9:
                        nine.IsChecked = true;
                        break;
                    case 10:
                        ten.IsChecked = true;
                        break;
                    default:
                        // Values outside 0 to 10 leave every button unchecked and store -1. For
                        // example, setting 11 reads back as -1.
                        _selectedValue = -1;
                        break;
                }
            }
        }

        public string Title { set { title.Text = value; } }

        public bool FacesImageVisible
        {
            get
            {
                return facesImage.IsVisible;
            }
            set
            {
                facesImage.IsVisible = value;
            }
        }

        public RadioView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates facesImage. The image stays hidden
            // until FacesImageVisible is set to true.
            facesImage.IsVisible = false;
        }

        /// <summary>
        /// All buttons start disabled. The switch then enables those from MinValue up to MaxValue,
        /// and MaxValue itself is always enabled; zero is enabled while MinValue is 0. For example,
        /// MaxValue 5 with MinValue 3 enables three, four and five.
        /// </summary>
        private void SetMinMaxValues()
        {
            zero.IsEnabled = one.IsEnabled = two.IsEnabled = three.IsEnabled =
                four.IsEnabled = five.IsEnabled = six.IsEnabled = seven.IsEnabled =
                eight.IsEnabled = nine.IsEnabled = ten.IsEnabled = false;

            // A MaxValue of 0, a negative value, or anything above 9 falls to the default case,
            // which can enable all buttons up to ten. For MaxValue 1, button one is enabled
            // without checking MinValue.
            switch (MaxValue)
            {
                case 1:
                    one.IsEnabled = true;
                    break;
                case 2:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = true;
                    break;
                case 3:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = true;
                    break;
                case 4:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = true;
                    break;
                case 5:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = true;
                    break;
                case 6:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = 5 >= MinValue;
                    six.IsEnabled = true;
                    break;
                case 7:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = 5 >= MinValue;
                    six.IsEnabled = 6 >= MinValue;
                    seven.IsEnabled = true;
                    break;
                case 8:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = 5 >= MinValue;
                    six.IsEnabled = 6 >= MinValue;
                    seven.IsEnabled = 7 >= MinValue;
                    eight.IsEnabled = true;
                    break;
                case 9:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = 5 >= MinValue;
                    six.IsEnabled = 6 >= MinValue;
                    seven.IsEnabled = 7 >= MinValue;
                    eight.IsEnabled = 8 >= MinValue;
                    nine.IsEnabled = true;
                    break;
                default:
                    one.IsEnabled = 1 >= MinValue;
                    two.IsEnabled = 2 >= MinValue;
                    three.IsEnabled = 3 >= MinValue;
                    four.IsEnabled = 4 >= MinValue;
                    five.IsEnabled = 5 >= MinValue;
                    six.IsEnabled = 6 >= MinValue;
                    seven.IsEnabled = 7 >= MinValue;
                    eight.IsEnabled = 8 >= MinValue;
                    nine.IsEnabled = 9 >= MinValue;
                    ten.IsEnabled = true;
                    break;
            }
            // Zero is handled outside the switch, so no case needs to repeat it. A negative
            // MinValue also enables it.
            zero.IsEnabled = 0 >= MinValue;
        }

        void RadioButtonCheckedEvent(object sender, EventArgs args)
        {
            // Unchecking the previous button also raises this event. Such events are ignored here,
            // so only the newly checked button is processed.
            var checkedRadio = sender as RadioButton;

            if (!checkedRadio.IsChecked)
            {
                return;
            }

            // Each button's ClassId is expected to hold its numeric value. Int32.Parse throws if
            // it is missing or not numeric.
            var classId = Int32.Parse(checkedRadio.ClassId);
            // This skips re-reporting a value that is already selected, including the one
            // re-checked by the SelectedValue assignment below.
            if (classId == SelectedValue)
            {
                return;
            }
            // A bound of 0 means that side is unlimited. With MinValue 0 and MaxValue 0, any
            // button is accepted.
            if (classId >= MinValue || MinValue == 0)
            {
                if (classId <= MaxValue || MaxValue == 0)
                {
                    // The backing field is written directly, so the other buttons are not reset
                    // here. The radio group has already unchecked them.
                    _selectedValue = classId;
                    if (OnRadioButtonSelected != null)
                    {
                        OnRadioButtonSelected(_selectedValue);
                    }
                    return;
                }
            }
            // This restores the previous selection when the pick is out of range. With MinValue 3,
            // MaxValue 5 and 4 selected, checking seven fails the upper bound, so every button is
            // cleared and four is checked again. If nothing was selected before (-1), every button
            // ends up unchecked.
            SelectedValue = _selectedValue;
        }
    }
}
