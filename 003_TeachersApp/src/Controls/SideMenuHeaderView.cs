/*
 * Subclass in the Controls namespace of TeachersApp.SideMenuHeaderView, adding no members.
 */
namespace TeachersApp.Controls
{
    public class SideMenuHeaderView : TeachersApp.SideMenuHeaderView
    {
    }
}
