using Syncfusion.SfChat.XForms;
using System;
using TeachersApp.Helpers;
using TeachersApp.Models;
using TeachersApp.ModelsClasses;
using TeachersApp.Services;
using TeachersApp.ViewModels;
using TeachersApp.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows;
using TeachersApp.Controls;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using TeachersApp.Common;
using TeachersApp.Converters;

namespace TeachersApp
{
    public partial class LiveClassSchedulePage : ContentPage
    {
        /// <summary>
        /// Creates the group header label that shows the group's date.
        /// </summary>
        /// <returns>The header label.</returns>
        object LoadDataTemplate()
        {
            Label listLabel = new Label
            {
                FontFamily = (string)FindPageResource("Montserrat-Medium"),
                FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("16"),
                HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                Margin = new Thickness(0, 16, 0, 0),
                LineHeight = 1.5
            };

            // Path "Key" is read from the header's binding context, the group, so the label shows
            // the group key formatted by the converter.
            listLabel.SetBinding(Label.TextProperty, new Binding { Converter = (IValueConverter)FindPageResource("DateTimeToStringConverter"), Path = "Key" });
            // A dynamic resource, so the colour follows later changes to "Gray-700", unlike the
            // fonts read once above.
            listLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            return listLabel;
        }

        /// <summary>
        /// Looks up a resource in the page first, then in the application.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>The resource value.</returns>
        object FindPageResource(string key)
        {
            // Page entries win over application entries with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            // Throws if the key is in neither dictionary.
            return Application.Current.Resources[key];
        }
    }
}
