/*
 * Exposes the user-entered values held in a ParameterInstances object as read-only typed
 * properties, converting each one on every read rather than caching it. Level values pass through
 * LevelUnits.TodB, the temperature through KelvinUnits.ToKel, the bandwidth and frequencies
 * through FrequencyUnits.ToHz, and the counts through Convert.ToInt16. The plot type, flags and
 * interpolation splines are returned as stored. Because each getter reads the instance's Value at
 * call time, a change to that value shows up on the next property read.
 */
using CenterSpace.NMath.Core;
using Library.Units;

namespace Parameters
{
    public class ParameterGetters : IParameterGetters
    {
        /// <summary>
        /// Shared by every getter; the constructor stores it without a null check, so a null here
        /// surfaces as a NullReferenceException on the first property read, not at construction.
        /// </summary>
        private ParameterInstances parameterInstanceObj;

        public ParameterGetters(ParameterInstances parameterInstanceObj)
        {
            this.parameterInstanceObj = parameterInstanceObj;
        }

        #region "General User Input Parameters"
        public int NumberOfSamplePoints
        {
            // Convert.ToInt16 limits the result to -32768..32767 even though the property is int;
            // an out-of-range value throws OverflowException, and a floating value is rounded to
            // the nearest integer with ties to even, so 2.5 becomes 2 and 3.5 becomes 4.
            get { return System.Convert.ToInt16(parameterInstanceObj.numberOfPoints.Value); }
        }

        public PlotType SelectedPlotType
        {
            get { return this.parameterInstanceObj.selectedPlotType.Value; }
        }
        #endregion "General User Input Parameters"

        #region "DUT Parameters"
        public double S11UserParameter
        {
            // Each S-parameter getter applies the same TodB conversion to its own instance, so all
            // four return values on one scale; changing the conversion here but not in the other
            // three would leave them inconsistent.
            get { return LevelUnits.TodB(this.parameterInstanceObj.s11.Value); }
        }

        public double S12UserParameter
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.s12.Value); }
        }

        public double S21UserParameter
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.s21.Value); }
        }

        public double S22UserParameter
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.s22.Value); }
        }

        /// <summary>
        /// These eight spline getters, and the noise-figure and gain splines below, pass the stored
        /// spline through without any unit conversion, unlike the scalar values.
        /// </summary>
        public LinearSpline InterPolationLoaded_ms11
        {
            get { return this.parameterInstanceObj.interPolationLoaded_ms11.Value; }
        }

        public LinearSpline InterPolationLoaded_ms12
        {
            get { return this.parameterInstanceObj.interPolationLoaded_ms12.Value; }
        }

        public LinearSpline InterPolationLoaded_ms21
        {
            get { return this.parameterInstanceObj.interPolationLoaded_ms21.Value; }
        }

        public LinearSpline InterPolationLoaded_ms22
        {
            get { return this.parameterInstanceObj.interPolationLoaded_ms22.Value; }
        }

        public LinearSpline InterPolationLoaded_as11
        {
            get { return this.parameterInstanceObj.interPolationLoaded_as11.Value; }
        }

        public LinearSpline InterPolationLoaded_as12
        {
            get { return this.parameterInstanceObj.interPolationLoaded_as12.Value; }
        }

        public LinearSpline InterPolationLoaded_as21
        {
            get { return this.parameterInstanceObj.interPolationLoaded_as21.Value; }
        }

        public LinearSpline InterPolationLoaded_as22
        {
            get { return this.parameterInstanceObj.interPolationLoaded_as22.Value; }
        }

        /// <summary>
        /// Returned as stored; this class does not consult it, so FixedDUTNFUserParameter and
        /// InterPolationLoadedNF can both be read whatever its value.
        /// </summary>
        public bool IsFixedNF
        {
            get { return this.parameterInstanceObj.isFixedNF.Value; }
        }

        public double FixedDUTNFUserParameter
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.dUTNoiseFigure.Value); }
        }

        public LinearSpline InterPolationLoadedNF
        {
            get { return this.parameterInstanceObj.interPolationLoadedNF.Value; }
        }

        public bool IsNonFrequnecyConverting
        {
            get { return this.parameterInstanceObj.isNonFrequnecyConverting.Value; }
        }

        /// <summary>
        /// Also not consulted here; the S-parameter and spline getters return their own values
        /// regardless of this flag.
        /// </summary>
        public bool IsFixedDUTSParameter
        {

            get { return this.parameterInstanceObj.isFixedDUTSParameter.Value; }

        }

        public LinearSpline InterPolationLoadedGainConversion_Gain
        {
            get { return this.parameterInstanceObj.interPolationLoadedGainConversion_Gain.Value; }
        }
        #endregion "DUT Parameters"

        #region "Receiver Parameters"
        public double RCVRNoiseFigure
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.receiverNoiseFigure.Value); }
        }

        public double Temperature
        {
            // Temperature is the only value passed through KelvinUnits.ToKel instead of a level or
            // frequency conversion.
            get { return KelvinUnits.ToKel(this.parameterInstanceObj.temperature.Value); }
        }

        public double RCVRGain
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.receiverGain.Value); }
        }

        public double TerminationMatch
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.terminationReflectionCoefficient.Value); }
        }

        public double RCVRMatch
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.receiverMatch.Value); }
        }

        public double RCVR1dBCompressionPoint
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.rCVR1dBCompressionPoint.Value); }
        }

        /// <summary>
        /// Converted with FrequencyUnits.ToHz, as are StartFrequency and StopFrequency below, so
        /// all three share one frequency scale.
        /// </summary>
        public double NetIFBW
        {
            get { return FrequencyUnits.ToHz(this.parameterInstanceObj.iFBW.Value); }
        }

        /// <summary>
        /// Same Int16 limit and rounding as NumberOfSamplePoints, which also applies to the two
        /// averaging counts below.
        /// </summary>
        public int NumberRMSPoints
        {
            get { return System.Convert.ToInt16(this.parameterInstanceObj.numberOfRMSPoints.Value); }
        }

        public int NumberSweepSweepAveraging
        {
            get { return System.Convert.ToInt16(this.parameterInstanceObj.sweepBySweepAveraging.Value); }
        }

        public int NumberPointByPointAveraging
        {
            get { return System.Convert.ToInt16(this.parameterInstanceObj.pointByPointAveraging.Value); }
        }
        #endregion "Receiver Parameters"

        #region "Noise Source Parameters"
        public double PowerSensorAccuracy
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.powerSensorAccuracy.Value); }
        }

        public double SourceMatch
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.sourceMatch.Value); }
        }

        public double RCVRCalPowerLevel
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.rCVRCalPowerLevel.Value); }
        }

        public double PowerSensorMatch
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.powerSensorMatch.Value); }
        }

        public double DesiredUncertaintyValue
        {
            get { return LevelUnits.TodB(this.parameterInstanceObj.desiredUncertainty.Value); }
        }

        /// <summary>
        /// There is no check that StartFrequency is below StopFrequency; each getter converts its
        /// own instance independently.
        /// </summary>
        public double StartFrequency
        {
            get { return FrequencyUnits.ToHz(this.parameterInstanceObj.startFrequency.Value); }
        }

        public double StopFrequency
        {
            get { return FrequencyUnits.ToHz(this.parameterInstanceObj.stopFrequency.Value); }

        }
        #endregion "Noise Source Parameters"
    }
}
