// Stand-in for the Syncfusion switch: a Xamarin.Forms Switch whose IsOn state raises StateChanged and moves it to the On or Off visual state.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum VisualType
    {
        Default,
        Cupertino
    }

    public class OnState
    {
    }

    public class OffState
    {
    }

    public class SwitchSettings : BindableObject
    {
    }

    public class CupertinoSwitchSettings<T> : SwitchSettings
    {
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create("ThumbColor", typeof(Color), typeof(CupertinoSwitchSettings<T>), Color.Default);
        public static readonly BindableProperty ThumbBorderColorProperty = BindableProperty.Create("ThumbBorderColor", typeof(Color), typeof(CupertinoSwitchSettings<T>), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create("TrackColor", typeof(Color), typeof(CupertinoSwitchSettings<T>), Color.Default);
        public static readonly BindableProperty TrackBorderColorProperty = BindableProperty.Create("TrackBorderColor", typeof(Color), typeof(CupertinoSwitchSettings<T>), Color.Default);
    }

    public class SwitchStateChangedEventArgs : EventArgs
    {
        public bool? NewValue { get; set; }
        public bool? IsOn => NewValue;
    }

    public class SfSwitch : Switch
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfSwitch)b).OnIsOnChanged((bool?)n));
        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch), null);

        public SfSwitch()
        {
            Toggled += (s, e) => IsOn = e.Value;
        }

        public bool? IsOn { get => (bool?)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public SwitchSettings SwitchSettings { get => (SwitchSettings)GetValue(SwitchSettingsProperty); set => SetValue(SwitchSettingsProperty, value); }
        /// <summary>
        /// AllowIndeterminateState and VisualType are only stored. A null IsOn shows as off, and
        /// VisualType changes nothing here. In Syncfusion's SfSwitch, AllowIndeterminateState
        /// enables a third, indeterminate state, and VisualType selects the rendered style, such as
        /// Cupertino.
        /// </summary>
        public bool AllowIndeterminateState { get; set; }
        public VisualType VisualType { get; set; }

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;

        void OnIsOnChanged(bool? value)
        {
            IsToggled = value == true;
            VisualStateManager.GoToState(this, value == true ? "On" : "Off");
            StateChanged?.Invoke(this, new SwitchStateChangedEventArgs { NewValue = value });
        }
    }
}
