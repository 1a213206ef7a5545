/*
 * Shows a page with a month picker and a Microcharts bar chart of eleven numbered bars. The bars
 * come from the entries field, which is built when the page object is created. The constructor
 * then loads the XAML-declared controls, fills the picker with the twelve month names, preselects
 * one, and gives the entries to a bar chart shown in the Chart1 view.
 */
using Microcharts;
using SkiaSharp;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeachersApp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffAttGraphPage : ContentPage
    {
        /// <summary>
        /// Each Entry has the value 100, so all eleven bars are drawn at the same height. The bars
        /// differ only in fill colour, and the last one also in text colour. The Label strings "1"
        /// to "11" appear under the bars, and the empty ValueLabel leaves no value text beside a
        /// bar.
        /// </summary>
        List<Microcharts.Entry> entries = new List<Microcharts.Entry>
                    {
                    new Microcharts.Entry(100)
                    {
                        // SKColor.Parse turns a "#rrggbb" hex string into a colour when the field
                        // is initialised, before the constructor body runs.
                        Color = SKColor.Parse("#ee2024"), // "#ee2024"
                        Label = "1",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                    new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#ee2024"), // "#ee2024"
                        Label = "2",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                    new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "3",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                        new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "4",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                        new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "5",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                        new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#c8bfe7"), // "#c8bfe7"
                        Label = "6",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                    new Microcharts.Entry (100)
                                {
                                    Color = SKColor.Parse ("#22b14c"), // "#22b14c"
                                    Label = "7",
                                    ValueLabel = "",
                                    TextColor = SKColor.Parse("#161311")
                                },
                                    new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "8",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                        new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "9",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                    new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "10",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#161311")
                    },
                        new Microcharts.Entry(100)
                    {
                        Color = SKColor.Parse("#22b14c"),
                        Label = "11",
                        ValueLabel = "",
                        TextColor = SKColor.Parse("#ff7f27")
                    },
                    };
        /// <summary>
        /// Field initialisers run before this body, so entries is already filled when it is handed
        /// to the chart below.
        /// </summary>
        public StaffAttGraphPage()
        {
            // Creates the controls declared in the page's XAML, including MonthPicker and Chart1;
            // the lines below use both and need this call to come first.
            InitializeComponent();

            // Names are added in calendar order, so each index is the month number minus one.
            MonthPicker.Items.Add("January");
            MonthPicker.Items.Add("February");
            MonthPicker.Items.Add("March");
            MonthPicker.Items.Add("April");
            MonthPicker.Items.Add("May");
            MonthPicker.Items.Add("June");
            MonthPicker.Items.Add("July");
            MonthPicker.Items.Add("August");
            MonthPicker.Items.Add("September");
            MonthPicker.Items.Add("October");
            MonthPicker.Items.Add("November");
            MonthPicker.Items.Add("December");
            // Index 4 is the fifth item added, so the page opens with "May" selected.
            MonthPicker.SelectedIndex = 4;

            // The chart keeps a reference to the same entries list that the field holds.
            Chart1.Chart = new Microcharts.BarChart() { Entries = entries };
        }
        /// <summary>
        /// The (object, EventArgs) signature matches the EventHandler delegate that a Picker's
        /// SelectedIndexChanged event uses.
        /// </summary>
        void OnGroupPicker_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
