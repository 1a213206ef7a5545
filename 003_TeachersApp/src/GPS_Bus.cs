/*
 * Plain data holder pairing a bus's integer id with its name, both freely settable.
 */
namespace TeachersApp
{
    public class GPS_Bus
    {
       public int BusId { get; set; }
       public string BusName { get; set; }
    }
}
