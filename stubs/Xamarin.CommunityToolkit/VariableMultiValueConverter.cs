// Stands in for Xamarin.CommunityToolkit.Converters.VariableMultiValueConverter and
// MultiBindingCondition: turns a set of bools into one bool by the chosen condition on how many
// of them are true.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    public enum MultiBindingCondition
    {
        None,
        All,
        Any,
        Exact,
        GreaterThan,
        LessThan
    }

    public class VariableMultiValueConverter : IMultiValueConverter
    {
        public MultiBindingCondition ConditionType { get; set; }

        public int Count { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not bools (for example bindings not resolved yet) make the result false.
            if (values == null || values.Length == 0)
            {
                return false;
            }

            int trueCount = 0;
            foreach (object value in values)
            {
                if (!(value is bool))
                {
                    return false;
                }

                if ((bool)value)
                {
                    trueCount++;
                }
            }

            switch (ConditionType)
            {
                case MultiBindingCondition.All:
                    return trueCount == values.Length;
                case MultiBindingCondition.Any:
                    return trueCount > 0;
                case MultiBindingCondition.Exact:
                    return trueCount == Count;
                case MultiBindingCondition.GreaterThan:
                    return trueCount > Count;
                case MultiBindingCondition.LessThan:
                    return trueCount < Count;
                default:
                    return trueCount == 0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("VariableMultiValueConverter converts one way only.");
        }
    }
}
