/*
 * Holds one named numeric value for a chart; the constructor sets both, and the setters stay
 * public.
 */
namespace TeachersApp.Models
{
    public class ChartDataModel
    {
        public ChartDataModel(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public double Value { get; set; }
    }
}
