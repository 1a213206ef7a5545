/*
 * Replays an entrance animation on the children of the selected onboarding slide. It follows the
 * view's binding context to an OnBoardingAnimationViewModel and subscribes to its property
 * changes. It animates whenever SelectedIndex changes, and once right after subscribing.
 */
using System;
using System.ComponentModel;
using TeachersApp.ViewModels.OnBoarding;
using Xamarin.Forms;

namespace TeachersApp.Behaviors.OnBoarding
{
    public class SfRotatorBehavior : Behavior<View>
    {
        View rotator;
        OnBoardingAnimationViewModel viewModel;

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            rotator = bindable;
            rotator.BindingContextChanged += OnRotatorBindingContextChanged;
            WatchViewModel();
        }

        protected override void OnDetachingFrom(View bindable)
        {
            rotator.BindingContextChanged -= OnRotatorBindingContextChanged;
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            rotator = null;
            base.OnDetachingFrom(bindable);
        }

        void OnRotatorBindingContextChanged(object sender, EventArgs e)
        {
            WatchViewModel();
        }

        void WatchViewModel()
        {
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            // A binding context of any other type leaves viewModel null, so nothing is watched or
            // animated.
            viewModel = rotator.BindingContext as OnBoardingAnimationViewModel;
            if (viewModel != null)
            {
                viewModel.PropertyChanged += OnViewModelPropertyChanged;
                AnimateSelectedItem();
            }
        }

        void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(OnBoardingAnimationViewModel.SelectedIndex))
            {
                AnimateSelectedItem();
            }
        }

        void AnimateSelectedItem()
        {
            var index = viewModel.SelectedIndex;
            // Out-of-range indexes are ignored: with three slides, an index of -1 or 3 returns
            // without animating.
            if (index < 0 || index >= viewModel.Boardings.Count)
            {
                return;
            }
            var item = viewModel.Boardings[index].RotatorItem as ContentView;
            // Only items that are ContentViews whose content is a layout of views get animated.
            if (!(item?.Content is Layout<View> layout))
            {
                return;
            }
            foreach (var child in layout.Children)
            {
                // Each child is reset to invisible and 60 units low, then fades in and slides up
                // over 500 ms; the animations aren't awaited, so all children move at once.
                child.Opacity = 0;
                child.TranslationY = 60;
                child.FadeTo(1, 500);
                child.TranslateTo(0, 0, 500);
            }
        }
    }
}
