// Stand-in for the Syncfusion check box and radio button: buttons whose IsChecked state flips when clicked and raises StateChanged.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class StateChangedEventArgs : EventArgs
    {
        public bool Value { get; set; }
    }

    public class ToggleButton : Button
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(ToggleButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ToggleButton)b).OnIsCheckedChanged((bool?)n));
        public static readonly BindableProperty CheckedColorProperty = BindableProperty.Create("CheckedColor", typeof(Color), typeof(ToggleButton), Color.Default);
        public static readonly BindableProperty UncheckedColorProperty = BindableProperty.Create("UncheckedColor", typeof(Color), typeof(ToggleButton), Color.Default);

        public ToggleButton()
        {
            Clicked += (s, e) => OnClicked();
        }

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        protected virtual void OnClicked() => IsChecked = IsChecked != true;

        protected virtual void OnIsCheckedChanged(bool? value)
        {
            VisualStateManager.GoToState(this, value == true ? "Checked" : "Unchecked");
            StateChanged?.Invoke(this, new StateChangedEventArgs { Value = value == true });
        }
    }

    public class SfCheckBox : ToggleButton
    {
    }

    public class SfRadioGroupKey
    {
        readonly List<WeakReference<SfRadioButton>> buttons = new List<WeakReference<SfRadioButton>>();

        internal void Add(SfRadioButton button) => buttons.Add(new WeakReference<SfRadioButton>(button));

        internal void Remove(SfRadioButton button) => buttons.RemoveAll(r => !r.TryGetTarget(out var b) || b == button);

        internal IEnumerable<SfRadioButton> Buttons => buttons.Select(r => r.TryGetTarget(out var b) ? b : null).Where(b => b != null).ToList();
    }

    public class SfRadioButton : ToggleButton
    {
        SfRadioGroupKey groupKey;

        public SfRadioGroupKey GroupKey
        {
            get => groupKey;
            set
            {
                groupKey?.Remove(this);
                groupKey = value;
                groupKey?.Add(this);
            }
        }

        protected override void OnClicked() => IsChecked = true;

        protected override void OnIsCheckedChanged(bool? value)
        {
            if (value == true && groupKey != null)
            {
                foreach (var other in groupKey.Buttons.Where(b => b != this))
                {
                    other.IsChecked = false;
                }
            }
            base.OnIsCheckedChanged(value);
        }
    }
}
