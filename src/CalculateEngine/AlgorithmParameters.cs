/*
 * A plain settings holder: each value lives in a private field with a preset starting value, and
 * its public property reads or replaces that field directly. Nothing here checks ranges or runs
 * any calculation, so whatever a caller assigns is exactly what later readers of the
 * IAlgorithmParameters interface get back.
 */
namespace CalculateEngine
{
    /// <summary>
    /// Getters and setters only pass values through, so a new instance already holds usable
    /// defaults and needs no setup call before it is read.
    /// </summary>
    public class AlgorithmParameters : IAlgorithmParameters
    {
        #region PARAMS
        /// <summary>
        /// Starts at 290, which is the same number ParameterInstances gives its temperature
        /// parameter as a default.
        /// </summary>
        private double temperature = 290;
        public double Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }

        /// <summary>
        /// Most of the remaining fields start at 10; those values are placeholders in the sense
        /// that nothing here derives them from anything else.
        /// </summary>
        private double effectiveBW = 10;
        public double EffectiveBW
        {
            get { return effectiveBW; }
            set { effectiveBW = value; }
        }

        private double terminationMatch = 10;
        public double TerminationMatch
        {
            get { return terminationMatch; }
            set { terminationMatch = value; }
        }

        private double rCVRMatch = 10;
        public double RCVRMatch
        {
            get { return rCVRMatch; }
            set { rCVRMatch = value; }
        }

        private double receiverGain = 10;
        public double ReceiverGain
        {
            get { return receiverGain; }
            set { receiverGain = value; }
        }

        private double receiver1dbCompression = 10;
        public double Receiver1dbCompression
        {
            get { return receiver1dbCompression; }
            set { receiver1dbCompression = value; }
        }

        private double netIFBW = 10;
        public double NetIFBW
        {
            get { return netIFBW; }
            set { netIFBW = value; }
        }

        /// <summary>
        /// Counts such as sample points and averages are kept as double, so fractional values are
        /// accepted and any rounding is up to the code that reads them.
        /// </summary>
        private double numberRMSSamplePoints = 10;
        public double NumberRMSSamplePoints
        {
            get { return numberRMSSamplePoints; }
            set { numberRMSSamplePoints = value; }
        }

        private double numberSweepBySweepAveraging = 10;
        public double NumberSweepBySweepAveraging
        {
            get { return numberSweepBySweepAveraging; }
            set { numberSweepBySweepAveraging = value; }
        }

        private double powerSensorAccuracy = 10;
        public double PowerSensorAccuracy
        {
            get { return powerSensorAccuracy; }
            set { powerSensorAccuracy = value; }
        }

        private double sourceMatch = 10;
        public double SourceMatch
        {
            get { return sourceMatch; }
            set { sourceMatch = value; }
        }

        private double receiverCalPowerLevel = 10;
        public double ReceiverCalPowerLevel
        {
            get { return receiverCalPowerLevel; }
            set { receiverCalPowerLevel = value; }
        }

        private double powerSensorMatch = 10;
        public double PowerSensorMatch
        {
            get { return powerSensorMatch; }
            set { powerSensorMatch = value; }
        }

        /// <summary>
        /// Starts at 0.5, the same number ParameterInstances uses as the default desired DUT
        /// uncertainty in dB.
        /// </summary>
        private double desiredUncertaintyValue = 0.5;
        public double DesiredUncertaintyValue
        {
            get { return desiredUncertaintyValue; }
            set { desiredUncertaintyValue = value; }
        }

        /// <summary>
        /// Has no initializer, so it starts at 0 rather than 10 like most of its neighbours.
        /// </summary>
        private double receiverNoiseFigure;
        public double ReceiverNoiseFigure
        {
            get { return receiverNoiseFigure; }
            set { receiverNoiseFigure = value; }
        }
        #endregion
    }
}
