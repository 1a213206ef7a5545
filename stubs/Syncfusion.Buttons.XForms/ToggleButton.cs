// Stand-in for the Syncfusion check box and radio button: buttons whose IsChecked state flips when clicked and raises StateChanged.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    /// <summary>
    /// This stub's event args carry nothing. Syncfusion's StateChangedEventArgs gives the new
    /// IsChecked value, so handlers here must read it from the sender.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
    }

    public class ToggleButton : Button
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(ToggleButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ToggleButton)b).OnIsCheckedChanged((bool?)n));

        public ToggleButton()
        {
            Clicked += (s, e) => OnClicked();
        }

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        protected virtual void OnClicked() => IsChecked = IsChecked != true;

        void OnIsCheckedChanged(bool? value)
        {
            VisualStateManager.GoToState(this, value == true ? "Checked" : "Unchecked");
            StateChanged?.Invoke(this, new StateChangedEventArgs());
        }
    }

    public class SfCheckBox : ToggleButton
    {
    }

    public class SfRadioButton : ToggleButton
    {
        protected override void OnClicked() => IsChecked = true;
    }
}
