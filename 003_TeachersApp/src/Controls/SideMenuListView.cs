/*
 * Subclass in the Controls namespace of TeachersApp.SideMenuListView, adding no members.
 */
namespace TeachersApp.Controls
{
    public class SideMenuListView : TeachersApp.SideMenuListView
    {
    }
}
