// Stands in for Xamarin.CommunityToolkit's XAML namespace mapping: the toolkit's XAML namespace
// names the converters.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]
