/*
 * Defines the sweep contract. ISweepController is driven through StartSweep with a PlotType and
 * through StopSweep, reports progress and errors through events, and returns results in one of
 * three structs of parallel lists. ISweepProcessor holds the writable inputs together with the
 * worker methods. Its Sweep methods take no arguments, so inputs reach a sweep only through its
 * setters. Each plot type pairs by name with one Sweep method, one result struct and one Get
 * method.
 */
using System.Collections.Generic;
using Parameters;
using LoadFile;
using CenterSpace.NMath.Core;

namespace SweepController
{
    /// <summary>
    /// Presenters declares delegates with the same names and signatures, but they are distinct
    /// types. An instance of one cannot be added to an event typed with the other, so subscribe
    /// with a method group or a lambda instead.
    /// </summary>
    public delegate void PercentageCompleteEventDelegate(object sender, PercentageCompleteEventArgs e);
    public delegate void ErrorEventDelegate(object sender, ErrorEventArgs e);


    /// <summary>
    /// A struct holding four List references. Copying the struct copies only the references, so
    /// both copies share the same lists and see each other's changes. A default value has all four
    /// fields null.
    /// </summary>
    public struct UncertaintyForFrequnecyStruct
    {
        public List<double> UpperUncertaintyDataList;
        public List<double> LowerUncertaintyDataList;
        public List<double> NoiseFigureDataList;
        public List<double> FrequencyDataList;
    }

    public struct UncertaintyForGainStruct
    {
        public List<double> UpperUncertaintyDataList;
        public List<double> LowerUncertaintyDataList;
        public List<double> NoiseFigureDataList;
        public List<double> GainDataList;
    }

    /// <summary>
    /// The field here is spelled FrequnecyDataList, while UncertaintyForFrequnecyStruct uses
    /// FrequencyDataList.
    /// </summary>
    public struct GainForFrequnecyStruct
    {
        public List<double> GainDataList;
        public List<double> FrequnecyDataList;
    }

    public interface ISweepController
    {
        event PercentageCompleteEventDelegate PercentageCompleteEvent;
        event ErrorEventDelegate ErrorEvent;
        
        void StartSweep(PlotType plotType);

        /// <summary>
        /// stop sweep
        /// </summary>
        void StopSweep();
        
        /// <summary>
        /// get sweep data
        /// </summary>
        /// <returns></returns>
        UncertaintyForFrequnecyStruct GetSweepUncertaintyFrequnecyData();

        /// <summary>
        /// get sweep data
        /// </summary>
        /// <returns></returns>
        UncertaintyForGainStruct GetSweepGainData();

        GainForFrequnecyStruct GetSweepGainFrequnecyData();

        /// <summary>
        /// clear the sweep data variables
        /// </summary>
        void ClearSweepDataVariables();
    }

    /// <summary>
    /// Unlike ISweepController, this interface declares no events, so progress and error reporting
    /// are not part of its contract.
    /// </summary>
    public interface ISweepProcessor
    {
        int NumberOfSamplePoints
        { 
            get; 
            set; 
        }

        List<double> SweepFrequnecyList 
        { 
            get; 
            set; 
        }

        PlotType SelectedPlotType 
        {
            get;
            set;
        }

        double S11UserParameter 
        { 
            get; 
            set; 
        }

        double S12UserParameter
        { 
            get; 
            set; 
        }

        double S21UserParameter 
        { 
            get; 
            set; 
        }

        double S22UserParameter 
        { 
            get;
            set;
        }


        LinearSpline InterPolationLoaded_ms11 
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_ms12 
        {
            get;
            set;
        }
        
        LinearSpline InterPolationLoaded_ms21
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_ms22
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_as11
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_as12
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_as21
        {
            get;
            set;
        }

        LinearSpline InterPolationLoaded_as22
        {
            get;
            set;
        }

        bool IsFixedNF 
        { 
            get;
            set;
        }
        
        double FixedDUTNFUserParameter 
        { 
            get;
            set;
        }
        
        LinearSpline InterPolationLoadedNF
        {
            get;
            set;
        }
        
        bool IsNonFrequnecyConverting 
        { 
            get;
            set;
        }
        
        bool IsFixedDUTSParameter 
        { 
            get;
            set;
        }
        
        LinearSpline InterPolationLoadedGainConversion_Gain 
        { 
            get;
            set;
        }
        
        double RCVRNoiseFigure 
        {
            get;
            set;
        }

        double Temperature
        {
            get;
            set;
        }

        /// <summary>
        /// EffectiveBW has no counterpart in IParameterGetters; NetIFBW is declared separately
        /// below.
        /// </summary>
        double EffectiveBW
        {
            get;
            set;
        }

        double RCVRGain
        {
            get;
            set;
        }

        double TerminationMatch
        {
            get;
            set;
        }

        double RCVRMatch
        {
            get;
            set;
        }

        double RCVR1dBCompressionPoint
        {
            get;
            set;
        }

        double NetIFBW
        {
            get;
            set;
        }

        int NumberRMSPoints
        {
            get;
            set;
        }

        int NumberSweepSweepAveraging
        {
            get;
            set;
        }

        double PowerSensorAccuracy
        {
            get;
            set;
        }

        double SourceMatch
        {
            get;
            set;
        }

        double RCVRCalPowerLevel
        {
            get;
            set;
        }

        double PowerSensorMatch
        {
            get;
            set;
        }
        
        double DesiredUncertaintyValue
        {
            get;
            set;
        }
        
        /// <summary>
        /// DUTGain21List and SweepFrequnecyList are the only list-valued inputs, and neither
        /// appears in IParameterGetters.
        /// </summary>
        List<double> DUTGain21List
        {
            get;
            set;
        }
        
        void SweepUncertaintyFrequnecy();

        void SweepGain();

        void SweepGainFrequnecy();

        UncertaintyForFrequnecyStruct GetSweepUncertaintyFrequnecyData();

        UncertaintyForGainStruct GetSweepGainData();

        GainForFrequnecyStruct GetSweepGainFrequnecyData();

        /// <summary>
        /// This method is spelled ClearSweepDataVaribles here but ClearSweepDataVariables on
        /// ISweepController, so the two names are distinct members.
        /// </summary>
        void ClearSweepDataVaribles();
    }
}
