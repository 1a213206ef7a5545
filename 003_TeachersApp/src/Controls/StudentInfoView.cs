/*
 * Subclass in the Controls namespace of TeachersApp.StudentInfoView, adding no members.
 */
namespace TeachersApp.Controls
{
    public class StudentInfoView : TeachersApp.StudentInfoView
    {
    }
}
