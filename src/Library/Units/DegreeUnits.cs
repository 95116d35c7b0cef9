/*
 * Converts angles with millidegrees as the base unit. Deg multiplies by 1000 and ToDeg divides by
 * 1000, so 2.5 degrees becomes 2500; TomDeg and mDeg return their input unchanged.
 */
namespace Library.Units
{
    public static class DegreeUnits
    {
        public static double TomDeg(double degree)
        {
            return degree;
        }

        public static double ToDeg(double degree)
        {
            return degree/1000;
        }

        public static double mDeg(double degree)
        {
            return degree;
        }

        public static double Deg(double degree)
        {
            return degree * 1000;
        }
    }
}
