/*
 * Code-behind for a XAML content view: InitializeComponent builds the layout, and the entry's
 * text-change handler re-raises each change through the view's own TextChanged event, keeping the
 * original sender.
 */
using TalvaVio.BindingConverters;
using System;
using Xamarin.Forms;
using Resources = TalvaVio.Resources.AppResources;
using TalvaVio.ViewModels;

namespace TalvaVio.CustomComponents
{
    public partial class RegistrationFieldView : ContentView
    {
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public RegistrationFieldView()
        {
            InitializeComponent();
        }

        private void CustomEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChanged?.Invoke(sender, e);
        }
    }
}
