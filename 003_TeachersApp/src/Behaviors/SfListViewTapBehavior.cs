/*
 * Turns item taps on an SfListView into runs of a bindable command, passing the tapped item's data
 * as the parameter.
 */
using System.Windows.Input;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace TeachersApp.Behaviors
{
    public class SfListViewTapBehavior : Behavior<SfListView>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SfListViewTapBehavior), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemTapped += OnItemTapped;
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            // Unsubscribing on detach releases the list's reference to this behavior.
            bindable.ItemTapped -= OnItemTapped;
            base.OnDetachingFrom(bindable);
        }

        void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Taps are ignored when no command is bound or its CanExecute rejects the tapped item.
            if (Command != null && Command.CanExecute(e.ItemData))
            {
                Command.Execute(e.ItemData);
            }
        }
    }
}
