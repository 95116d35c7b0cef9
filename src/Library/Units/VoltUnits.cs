/*
 * Converts voltages with the millivolt as base unit. V multiplies by 1000, so V(1.5) gives 1500,
 * and ToV divides by 1000. Both mV functions return their input unchanged.
 */
namespace Library.Units
{
    public static class VoltUnits
    {
        public static double mV(double Voltage)
        {
            return Voltage;
        }

        public static double TomV(double Voltage)
        {
            return Voltage;
        }

        public static double V(double Voltage)
        {
            return Voltage * 1000.0;
        }

        public static double ToV(double Voltage)
        {
            return Voltage / 1000.0;
        }
    }
}
