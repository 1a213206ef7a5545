/*
 * Subclass of HWSentDataTemplateSelector that adds no members of its own.
 */
namespace TeachersApp
{
    class CustomConversationViewTemplateSelector : HWSentDataTemplateSelector
    {
    }
}
