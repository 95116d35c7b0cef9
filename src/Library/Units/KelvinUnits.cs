namespace Library.Units
{
    /// <summary>
    /// This class contains the methodd to convert the Kelvin Units
    /// </summary>
    public static class KelvinUnits
    {
        /// <summary>
        /// The value is returned unchanged.
        /// </summary>
        public static double TomKel(double kelvin)
        {
            return (kelvin);
        }

        public static double ToKel(double kelvin)
        {
            // Divides by 1000, so 1500 gives 1.5.
            return (kelvin / 1000.0);
        }

        public static double mKel(double kelvin)
        {
            return (kelvin);
        }

        public static double Kel(double kelvin)
        {
            // Multiplies by 1000, so 1.5 gives 1500.
            return (kelvin * 1000.0);
        }
    }
}
