/*
 * Turns a chart data point into label text or a value for binding, treating a list of points as
 * one grouped slice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TeachersApp.Models;
using Xamarin.Forms;
namespace TeachersApp
{
    public class DataMarkerConverter : IValueConverter
    {
        #region IValueConverter implementation
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The "Label" parameter selects name text; any other parameter, or none, selects the
            // value.
            if (parameter != null && parameter.ToString() == "Label")
            {
                if (value is List<object>)
                    return "Others";
                else if (value != null)
                    return (value as ChartDataModel).Name;
            }
            else
            {
                // Two items with values 3 and 4 give the string "7", while a single item returns
                // its value unconverted.
                if (value is List<object>)
                    return (value as List<object>).Sum(item => (item as ChartDataModel).Value).ToString();
                else if (value != null)
                    return (value as ChartDataModel).Value;
            }
            // Null input gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
