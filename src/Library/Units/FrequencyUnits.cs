/*
 * Converts frequencies to and from a base unit of millihertz: each unit-named method scales a
 * value in that unit up to the base, and each To method divides a base value back.
 */
using System;

namespace Library.Units
{
    public static class FrequencyUnits
    {
        public static Double mHz(double freq)
        {
            // mHz and TomHz return the value unchanged because millihertz is the base.
            return (freq * 1);
        }
        public static Double TomHz(double freq)
        {
            return (freq / 1);
        }
        public static Double Hz(double freq)
        {
            return (freq * 1000);
        }
        public static Double ToHz(double freq)
        {
            return (freq / 1000);
        }

        public static Double kHz(double freq)
        {
            return (freq * 1000000);
        }
        public static Double TokHz(double freq)
        {
            return (freq / 1000000);
        }
        public static Double MHz(double freq)
        {
            return (freq * 1000000000);
        }
        public static Double ToMHz(double freq)
        {
            return (freq / 1000000000);
        }
        /// <summary>
        /// Example: GHz(2) gives 2e12 in the base; ToHz(2e12) gives 2e9 hertz, and ToGHz gives 2
        /// again.
        /// </summary>
        public static Double GHz(double freq)
        {
            return (freq * 1000000000000.00);
        }
        public static Double ToGHz(double freq)
        {
            return (freq / 1000000000000.0);
        }
    }
}
