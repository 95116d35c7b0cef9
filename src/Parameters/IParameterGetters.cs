/*
 * Declares the plot choice and a read-only view of the inputs that the sweep parameters carry:
 * scalar S-parameter and receiver settings, averaging counts, frequency limits, and LinearSpline
 * interpolants. Every member has only a getter, so consumers of this interface cannot change the
 * setup through it. ISweepProcessor repeats most of these members with setters and is the writable
 * counterpart.
 */
using CenterSpace.NMath.Core;

namespace Parameters
{
    /// <summary>
    /// Each plot kind pairs by name with one result struct and one Get...Data method on
    /// ISweepController.
    /// </summary>
    public enum PlotType { UncVsFreq, UncVsDUTGain, RCVRGainForUNVVsFreq }

    /// <summary>
    /// IparameterGetters interface
    /// </summary>
    interface IParameterGetters
    {
        int NumberOfSamplePoints
        {
            get;
        }

        PlotType SelectedPlotType
        {
            get;
        }

        double S11UserParameter
        {
            get;
        }

        double S12UserParameter
        {
            get;
        }

        double S21UserParameter
        {
            get;
        }

        double S22UserParameter
        {
            get;
        }
        
        /// <summary>
        /// The eight splines form two sets of four, one spline per S-parameter in each set, and the
        /// sets are told apart only by the ms and as prefixes.
        /// </summary>
        LinearSpline InterPolationLoaded_ms11 
        { 
            get; 
        }
        
        LinearSpline InterPolationLoaded_ms12 
        { 
            get;
        }
        
        LinearSpline InterPolationLoaded_ms21 
        { 
            get; 
        }
        
        LinearSpline InterPolationLoaded_ms22 
        { 
            get; 
        }

        LinearSpline InterPolationLoaded_as11
        {
            get;
        }

        LinearSpline InterPolationLoaded_as12
        {
            get;
        }

        LinearSpline InterPolationLoaded_as21
        {
            get;
        }

        LinearSpline InterPolationLoaded_as22
        {
            get;
        }
        
        /// <summary>
        /// IsFixedNF sits beside both a fixed value and a spline for the DUT noise figure.
        /// </summary>
        bool IsFixedNF { get; }
        
        double FixedDUTNFUserParameter { get; }
        
        LinearSpline InterPolationLoadedNF { get; }
        
        bool IsNonFrequnecyConverting { get; }
        
        bool IsFixedDUTSParameter { get; }

        LinearSpline InterPolationLoadedGainConversion_Gain { get; }
        
        double RCVRNoiseFigure
        {
            get;
        }

        double Temperature
        {
            get;
        }

        double RCVRGain
        {
            get;
        }

        double TerminationMatch
        {
            get;

        }

        double RCVRMatch
        {
            get;
        }

        double RCVR1dBCompressionPoint
        {
            get;
        }

        double NetIFBW
        {
            get;
        }

        int NumberRMSPoints
        {
            get;
        }

        int NumberSweepSweepAveraging { get; }

        double PowerSensorAccuracy { get; }

        double SourceMatch { get; }

        double RCVRCalPowerLevel { get; }

        double PowerSensorMatch { get; }
        
        double DesiredUncertaintyValue { get; }
        
        /// <summary>
        /// StartFrequency and StopFrequency appear only here; ISweepProcessor takes a ready
        /// SweepFrequnecyList instead.
        /// </summary>
        double StartFrequency { get; }
        
        double StopFrequency { get; }
    }
}
