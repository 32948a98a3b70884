/*
 * Holds a named location with Lat and Long coordinates and an Add string.
 */
using System;

namespace VELRILIO.ObleBex.App.ViewModels
{
    public class Map
    {
        public string Name { get; set; }

        public Double Lat { get; set; }

        public Double Long { get; set; }

        public string Add { get; set; }

    }
}
