/*
 * Runs a bindable command with the selected value each time an SfComboBox's selection changes.
 */
using System;
using System.Windows.Input;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;

namespace TeachersApp.Behaviors
{
    public class SfComboBoxDropDownBehavior : Behavior<SfComboBox>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SfComboBoxDropDownBehavior), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(SfComboBox bindable)
        {
            base.OnAttachedTo(bindable);
            // Behaviors don't inherit a binding context, so the combo box's context is copied now
            // and again whenever it changes; this lets a Command binding resolve against the same
            // view model.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnComboBoxBindingContextChanged;
            bindable.SelectionChanged += OnSelectionChanged;
        }

        protected override void OnDetachingFrom(SfComboBox bindable)
        {
            // Both handlers are removed on detach, so the combo box no longer holds this behavior.
            bindable.BindingContextChanged -= OnComboBoxBindingContextChanged;
            bindable.SelectionChanged -= OnSelectionChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnComboBoxBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = ((BindableObject)sender).BindingContext;
        }

        void OnSelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // The command runs with the event's Value only when a command is set and its
            // CanExecute accepts that value.
            if (Command != null && Command.CanExecute(e.Value))
            {
                Command.Execute(e.Value);
            }
        }
    }
}
