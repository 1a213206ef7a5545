// Stand-in for the Syncfusion popup layout: a content view that shows a popup built from a template, with a header and two buttons.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public enum AppearanceMode
    {
        OneButton,
        TwoButton,
    }

    public enum AutoSizeMode
    {
        None,
        Height,
    }

    public class PopupStyle : BindableObject
    {
        public double HeaderFontSize { get; set; }
        public FontAttributes HeaderFontAttribute { get; set; }
        public Color AcceptButtonTextColor { get; set; }
        public Color DeclineButtonTextColor { get; set; }
        public Color AcceptButtonBackgroundColor { get; set; }
        public Color DeclineButtonBackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FooterBackgroundColor { get; set; } = Color.White;
    }

    public class PopupView : ContentView
    {
        public PopupStyle PopupStyle { get; } = new PopupStyle();
        public AppearanceMode AppearanceMode { get; set; }
        public AutoSizeMode AutoSizeMode { get; set; }
        public string HeaderTitle { get; set; }
        public string AcceptButtonText { get; set; }
        public string DeclineButtonText { get; set; }
        public ICommand DeclineCommand { get; set; }
        public DataTemplate ContentTemplate { get; set; }
    }

    public class SfPopupLayout : ContentView
    {
        public SfPopupLayout()
        {
            PopupView = new PopupView { Parent = this, IsVisible = false };
        }

        public PopupView PopupView { get; }

        public event EventHandler Opened;
        public event EventHandler Closed;

        /// <summary>
        /// isFullScreen is ignored, Closed is never raised and DeclineCommand never runs, since the
        /// stub has no buttons to tap, whereas Syncfusion's popup can fill the screen and closes
        /// from its buttons.
        /// </summary>
        public void Show(bool isFullScreen)
        {
            if (PopupView.Content == null && PopupView.ContentTemplate != null)
            {
                PopupView.Content = (View)PopupView.ContentTemplate.CreateContent();
            }
            PopupView.IsVisible = true;
            Opened?.Invoke(this, EventArgs.Empty);
        }
    }
}
