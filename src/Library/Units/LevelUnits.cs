/*
 * Converts level values to and from an internal scale that is 1000 times the dBm or dB value. mdBm
 * passes through unchanged, dBm and dB multiply by 1000, and each To method divides back. Voltage
 * units convert through dBm assuming a 50 ohm load. For example, 1 V gives 1/50 W, which is 20 mW,
 * about 13.0103 dBm, stored as about 13010.3.
 */
namespace Library.Units
{
    using System;

    public static class LevelUnits
    {
        public static double mdBm(double level) =>
            level;

        public static double TomdBm(double level) =>
            level;

        public static double dBm(double level) =>
            (level * 1000.0);

        public static double TodBm(double level) =>
            (level / 1000.0);

        public static double dB(double level) =>
            (level * 1000.0);

        public static double TodB(double level) =>
            (level / 1000.0);

        public static double dBuV(double level)
        {
            return (V_to_dBm(dBuV_to_V(level)) * 1000.0);
        }

        public static double TodBuV(double level)
        {
            return V_to_dBuV(dBm_to_V(level / 1000.0));
        }

        public static double V(double level)
        {
            return (V_to_dBm(level) * 1000.0);
        }

        public static double ToV(double level)
        {
            return dBm_to_V(level / 1000.0);
        }

        public static double mV(double level)
        {
            return (V_to_dBm(level / 1000.0) * 1000.0);
        }

        public static double TomV(double level)
        {
            return (dBm_to_V(level / 1000.0) * 1000.0);
        }

        public static double uV(double level)
        {
            return (V_to_dBm(level / 1000000.0) * 1000.0);
        }

        public static double TouV(double level)
        {
            return (dBm_to_V(level / 1000.0) * 1000000.0);
        }

        private static double dBm_to_V(double dBm)
        {
            // Inverse of V_to_dBm: 0 dBm is 1 mW, and multiplying by 50 ohms under the root gives
            // about 0.2236 V.
            return Math.Sqrt((Math.Pow(10.0, (dBm / 10.0)) / 1000.0) * 50.0);
        }

        private static double V_to_dBm(double V)
        {
            // The result is rounded to six decimals. A zero voltage gives negative infinity from
            // Math.Log10.
            double dBm = (Math.Log10((Math.Pow(V, 2.0) / 50.0) * 1000.0) * 10.0);
            return Math.Round(dBm, 6);
        }

        private static double dBuV_to_V(double dBuV)
        {
            return (Math.Pow(10.0, dBuV / 20.0) / 1000000.0);
        }

        private static double V_to_dBuV(double V)
        {
            // Uses a microvolt reference: 1 V gives 20·log10(1,000,000) = 120 dBuV, and dBuV_to_V
            // inverts this.
            return (20.0 * Math.Log10(V * 1000000.0));
        }
    }
}
