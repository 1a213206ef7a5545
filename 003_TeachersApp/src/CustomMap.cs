/*
 * Map subclass with a route list whose contents can change but whose reference cannot.
 */
using System.Collections.Generic;
using Xamarin.Forms.Maps;

namespace TeachersApp
{
    public class CustomMap : Map
    {
        public List<Position> RouteCoordinates { get; } = new List<Position>();
    }
}
