/*
 * Builds a radio button template in code: a 28-unit indicator (a ring with a dot) sits in the
 * first Auto column, and the button's content sits in the second. The dot is registered by name in
 * the root's name scope so that the state setters can reach it. Its opacity is the only thing the
 * Checked and Unchecked states change.
 */
using TalvaVio.Pages.IntroPages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace TalvaVio
{
    public partial class App : Application
    {
        /// <summary>
        /// Creates the radio button template: a ring with a dot to mark it, and the content beside it.
        /// </summary>
        private ControlTemplate CreateRadioButtonTemplate()
        {
            // The factory runs for each control that applies the template, so every button gets
            // its own elements. The color resource is read at that moment, so a later change to
            // PrimaryColor does not reach buttons already built.
            return new ControlTemplate(() =>
            {
                var primaryColor = Resources["PrimaryColor"];
                // PrimaryColor may hold a Brush or a Color; any other value makes the cast throw.
                var primaryBrush = primaryColor as Brush ?? new SolidColorBrush((Color)primaryColor);

                var check = new Ellipse
                {
                    Fill = primaryBrush,
                    WidthRequest = 10,
                    HeightRequest = 10,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                // 20 units plus a 4-unit margin on each side makes the indicator take 28 by 28.
                var indicator = new Grid
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(4)
                };
                indicator.Children.Add(new Ellipse
                {
                    Stroke = primaryBrush,
                    StrokeThickness = 2,
                    Fill = new SolidColorBrush(Color.Transparent),
                    WidthRequest = 18,
                    HeightRequest = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                });
                // Added after the ring, the 10-unit dot is drawn on top of it, centred inside the
                // 18-unit ring, whose 2-unit stroke leaves a gap around the dot.
                indicator.Children.Add(check);

                var presenter = new ContentPresenter
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(presenter, 1);

                var root = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    ColumnSpacing = 4,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };

                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(root, nameScope);
                // Setters with TargetName Check find the dot through this scope; without this
                // registration the states would have nothing to change.
                nameScope.RegisterName("Check", check);

                VisualStateManager.SetVisualStateGroups(root, new VisualStateGroupList
                {
                    new VisualStateGroup
                    {
                        // These group and state names must match the ones the radio button goes to
                        // when its check changes.
                        Name = "CheckedStates",
                        States =
                        {
                            new VisualState
                            {
                                Name = "Checked",
                                Setters =
                                {
                                    new Setter { TargetName = "Check", Property = VisualElement.OpacityProperty, Value = 1d }
                                }
                            },
                            new VisualState
                            {
                                Name = "Unchecked",
                                Setters =
                                {
                                    new Setter { TargetName = "Check", Property = VisualElement.OpacityProperty, Value = 0d }
                                }
                            }
                        }
                    }
                });

                root.Children.Add(indicator);
                root.Children.Add(presenter);
                return root;
            });
        }
    }
}
