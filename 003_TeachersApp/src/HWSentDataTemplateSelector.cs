/*
 * Picks a list cell layout for each message: incoming messages get one template and outgoing
 * messages another. Which type the incoming template uses depends on the category number at the
 * moment the selector is built.
 */
using Xamarin.Forms;
using TeachersApp.CustomCells;


namespace TeachersApp
{
    class HWSentDataTemplateSelector : DataTemplateSelector
    {
        readonly DataTemplate incomingDataTemplate;
        readonly DataTemplate outgoingDataTemplate;

        public HWSentDataTemplateSelector()
        {

            // The category is read only once, here, so a selector built before
            // Constants.CategoryNo changes keeps its earlier choice.
            if (Constants.CategoryNo == 101 )
                incomingDataTemplate = new DataTemplate(typeof(TeachersApp.CustomCells.HomeWorkViewCell));
            else
                incomingDataTemplate = new DataTemplate(typeof(TeachersApp.CustomCells.IncomingViewNew));
            
            outgoingDataTemplate = new DataTemplate(typeof(TeachersApp.CustomCells.OutgoingViewNew));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var messageVm = item as MessageViewModel;
            // Items that are not a MessageViewModel get no template.
            if (messageVm == null)
                return null;

            return messageVm.IsIncoming ? incomingDataTemplate : outgoingDataTemplate;
        }
    }
}
