// Stand-in for the popup plugin: popup pages pushed and popped modally on the main page's navigation, each shown on the console.
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public Easing EasingIn { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new ModalPopupNavigation();

        /// <summary>
        /// Popups go on the main page's modal stack here, unlike the plugin, which keeps its own
        /// popup stack above the app.
        /// </summary>
        class ModalPopupNavigation : IPopupNavigation
        {
            static INavigation Navigation => Application.Current.MainPage.Navigation;

            static bool PopupOnTop => Navigation.ModalStack.LastOrDefault() is PopupPage;

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                Console.WriteLine("[popup] " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title));
                return Navigation.PushModalAsync(page, animate);
            }

            public async Task PopAllAsync(bool animate = true)
            {
                while (PopupOnTop)
                {
                    await Navigation.PopModalAsync(animate);
                }
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// Empty here; the plugin's class adds popup methods such as PushPopupAsync to INavigation.
    /// </summary>
    public static class NavigationExtension
    {
    }
}
