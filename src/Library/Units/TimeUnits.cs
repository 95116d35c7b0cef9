/*
 * Converts times to and from a base unit of nanoseconds: the unit-named methods scale a value up
 * to nanoseconds, and the To methods scale nanoseconds back.
 */
using System;

namespace Library.Units
{
    public static class TimeUnits
    {
        public static Double Tons(Double time)
        {
            return time;
        }
        public static Double Tous(Double time)
        {
            return time/1000;
        }
        public static Double Toms(Double time)
        {
            return time / 1000000;
        }
        public static Double Tos(Double time)
        {
            return time/1000000000;
        }
        public static Double ns(Double time)
        {
            return time;
        }
        public static Double us(Double time)
        {
            return time*1000;
        }
        /// <summary>
        /// Example: ms(2) gives 2,000,000 ns, and Toms of that gives 2 again.
        /// </summary>
        public static Double ms(Double time)
        {
            return time * 1000000;
        }
        public static Double s(Double time)
        {
            return time * 1000000000;
        }
    }
}
