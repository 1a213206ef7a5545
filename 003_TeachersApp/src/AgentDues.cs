/*
 * Holds a single dated amount due: a date paired with a decimal value.
 */
using System;

namespace TeachersApp
{
    public class AgentDues
    {
        public DateTime Tdate { get; set; }
        public decimal Due { get; set; }
    }
}
