/*
 * Builds and holds every user setting as a wrapper object: numeric settings as NumericParameter
 * with label, range, step, unit type, value and integer identifier, and flags, plot choice and
 * loaded curves as GenericParameter values. The constructor first creates every wrapper and then
 * fills the numeric ones with defaults, so the wrappers exist before any property is set on them.
 * Identifiers come from casting the nested ParameterId enum, which ties each wrapper to a fixed
 * integer. Fields are public so that XmlSerializer writes them, while the spline fields are marked
 * XmlIgnore and stay out of saved files.
 */
using CenterSpace.NMath.Core;
using Library;
using Library.Parameters;
using Library.Units;
using System;
using System.Xml.Serialization;

namespace Parameters
{
    /// <summary>
    /// Holds settings in public fields rather than properties; XmlSerializer handles both, and
    /// deserialization runs the parameterless constructor first, so any field missing from a file
    /// keeps its default.
    /// </summary>
    public class ParameterInstances
    {
        #region INSTANCES
        //General Settings
        public NumericParameter receiverGain;
        /// <summary>
        /// Noise figure of the receiver; default 5 dB, kept between 0.01 and 499.99 dB.
        /// </summary>
        public NumericParameter receiverNoiseFigure;
        public NumericParameter desiredUncertainty;

        /// <summary>
        /// Start and stop frequency share identical limits; nothing in this class keeps start below
        /// stop.
        /// </summary>
        public NumericParameter startFrequency;
        public NumericParameter stopFrequency;
        public NumericParameter numberOfPoints;
        public NumericParameter numberOfRMSPoints;
        public NumericParameter iFBW;
        public NumericParameter temperature;

        /// <summary>
        /// Magnitudes of the four S-parameters, held in dB; with the default 1 to 10 GHz sweep they
        /// describe a device with 20 dB of forward gain.
        /// </summary>
        public NumericParameter s11;
        public NumericParameter s12;
        public NumericParameter s21;
        public NumericParameter s22;
        public NumericParameter dUTNoiseFigure;

        //Plot Settings
        public NumericParameter scaleMax;
        /// <summary>
        /// Lower and upper bounds of the plot scale, as plain unitless numbers.
        /// </summary>
        public NumericParameter scaleMin;

        //Uncert Settings
        public NumericParameter receiverMatch;
        /// <summary>
        /// Uncertainty inputs, each entered as a worst-case value in dB or as a count.
        /// </summary>
        public NumericParameter powerSensorMatch;
        public NumericParameter sourceMatch;
        public NumericParameter rCVRCalPowerLevel;
        public NumericParameter powerSensorAccuracy;
        public NumericParameter rCVR1dBCompressionPoint;
        public NumericParameter pointByPointAveraging;
        public NumericParameter sweepBySweepAveraging;
        public NumericParameter terminationReflectionCoefficient;

        /// <summary>
        /// These wrappers get only a value from DefaultAllParameters, never a label, range or
        /// identifier.
        /// </summary>
        public GenericParameter<PlotType> selectedPlotType;
        public GenericParameter<bool> isFixedNF;
        public GenericParameter<bool> isNonFrequnecyConverting;
        public GenericParameter<bool> isFixedDUTSParameter;
        public GenericParameter<bool> isAutoScale;

        /// <summary>
        /// Each one wraps a LinearSpline from NMath; XmlIgnore keeps them out of saved settings, so
        /// after loading a file they hold only what the constructor created, and any curve must be
        /// loaded again.
        /// </summary>
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_ms11;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_ms12;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_ms21;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_ms22;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_as11;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_as12;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_as21;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoaded_as22;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoadedNF;
        [XmlIgnore] public GenericParameter<LinearSpline> interPolationLoadedGainConversion_Gain;

        #endregion

        #region CONSTRUCT CLASS
        /// <summary>
        /// CreateAllParameters has to run before DefaultAllParameters, because the defaults are
        /// written into the wrapper objects and would fail on null fields.
        /// </summary>
        public ParameterInstances()
        {
            CreateAllParameters();
            DefaultAllParameters();
        }

        /// <summary>
        /// Every field declared above must also get its object here; a field left out stays null
        /// and makes DefaultAllParameters throw NullReferenceException.
        /// </summary>
        private void CreateAllParameters()
        {
            receiverGain = new NumericParameter();
            receiverNoiseFigure = new NumericParameter();
            desiredUncertainty = new NumericParameter();
            startFrequency = new NumericParameter();
            stopFrequency = new NumericParameter();
            numberOfPoints = new NumericParameter();
            numberOfRMSPoints = new NumericParameter();
            iFBW = new NumericParameter();
            temperature = new NumericParameter();
            s11 = new NumericParameter();
            s12 = new NumericParameter();
            s21 = new NumericParameter();
            s22 = new NumericParameter();
            dUTNoiseFigure = new NumericParameter();
            scaleMax = new NumericParameter();
            scaleMin = new NumericParameter();
            receiverMatch = new NumericParameter();
            powerSensorMatch = new NumericParameter();
            sourceMatch = new NumericParameter();
            rCVRCalPowerLevel = new NumericParameter();
            powerSensorAccuracy = new NumericParameter();
            rCVR1dBCompressionPoint = new NumericParameter();
            pointByPointAveraging = new NumericParameter();
            sweepBySweepAveraging = new NumericParameter();
            terminationReflectionCoefficient = new NumericParameter();

            // Created empty; their starting values are set at the end of DefaultAllParameters.
            selectedPlotType = new GenericParameter<PlotType>();
            isFixedNF = new GenericParameter<bool>();
            isNonFrequnecyConverting = new GenericParameter<bool>();
            isFixedDUTSParameter = new GenericParameter<bool>();
            isAutoScale = new GenericParameter<bool>();

            // Created empty and never given a value in this class; they are filled only when a
            // curve is loaded elsewhere.
            interPolationLoaded_ms11 = new GenericParameter<LinearSpline>();
            interPolationLoaded_ms12 = new GenericParameter<LinearSpline>();
            interPolationLoaded_ms21 = new GenericParameter<LinearSpline>();
            interPolationLoaded_ms22 = new GenericParameter<LinearSpline>();
            interPolationLoaded_as11 = new GenericParameter<LinearSpline>();
            interPolationLoaded_as12 = new GenericParameter<LinearSpline>();
            interPolationLoaded_as21 = new GenericParameter<LinearSpline>();
            interPolationLoaded_as22 = new GenericParameter<LinearSpline>();
            interPolationLoadedNF = new GenericParameter<LinearSpline>();
            interPolationLoadedGainConversion_Gain = new GenericParameter<LinearSpline>();
        }

        #endregion

        #region DEFAULT PARAMETERS
        /// <summary>
        /// Public, so calling it again resets every numeric setting, the plot type and the four
        /// flags to their defaults, replacing user values; it leaves the spline fields untouched.
        /// In each block the limits and step are set before SetValue, followed by the identifier
        /// and increment; keep that pattern for new parameters.
        /// </summary>
        public void DefaultAllParameters()
        {
            receiverGain.Label = "Receiver Gain";
            receiverGain.Max = LevelUnits.dB(499.9);
            receiverGain.Min = LevelUnits.dB(-49.9);
            receiverGain.Step = LevelUnits.dB(1);
            receiverGain.StepMax = LevelUnits.dB(10);
            receiverGain.StepMin = LevelUnits.dB(10);
            receiverGain.Type = NumericParameter.ParameterType.LogPowerRelative;
            receiverGain.SetValue(LevelUnits.dB(40));
            // The cast turns the enum member into its position in ParameterId, here 0; each block
            // uses its own member, so each identifier is distinct.
            receiverGain.Identifier = (int)ParameterId.ReceiverGain;
            receiverGain.Increment = LevelUnits.dB(10);

            receiverNoiseFigure.Label = "Receiver NF";
            receiverNoiseFigure.Max = LevelUnits.dB(499.99);
            receiverNoiseFigure.Min = LevelUnits.dB(0.01);
            receiverNoiseFigure.Step = LevelUnits.dB(1);
            receiverNoiseFigure.StepMax = LevelUnits.dB(10);
            receiverNoiseFigure.StepMin = LevelUnits.dB(10);
            receiverNoiseFigure.Type = NumericParameter.ParameterType.LogPowerRelative;
            receiverNoiseFigure.SetValue(LevelUnits.dB(5));
            receiverNoiseFigure.Identifier = (int)ParameterId.ReceiverNoiseFigure;
            receiverNoiseFigure.Increment = LevelUnits.dB(10);

            // Default of 0.5 dB, the same number AlgorithmParameters uses for
            // DesiredUncertaintyValue.
            desiredUncertainty.Label = "Desired DUT Uncertainty";
            desiredUncertainty.Max = LevelUnits.dB(9.99);
            desiredUncertainty.Min = LevelUnits.dB(0.01);
            desiredUncertainty.Step = LevelUnits.dB(1);
            desiredUncertainty.StepMax = LevelUnits.dB(10);
            desiredUncertainty.StepMin = LevelUnits.dB(10);
            desiredUncertainty.Type = NumericParameter.ParameterType.LogPowerRelative;
            desiredUncertainty.SetValue(LevelUnits.dB(0.5));
            desiredUncertainty.Identifier = (int)ParameterId.DesiredUncertainty;
            desiredUncertainty.Increment = LevelUnits.dB(10);

            // Default 1 GHz, with a lower limit of 1 Hz and a minimum step of 0.001 Hz.
            startFrequency.Label = "Start Frequency";
            startFrequency.Max = FrequencyUnits.GHz(999);
            startFrequency.Min = FrequencyUnits.Hz(1);
            startFrequency.Step = FrequencyUnits.MHz(1);
            startFrequency.StepMax = FrequencyUnits.GHz(100);
            startFrequency.StepMin = FrequencyUnits.Hz(0.001);
            startFrequency.Type = NumericParameter.ParameterType.Frequency;
            startFrequency.SetValue(FrequencyUnits.GHz(1));
            startFrequency.Identifier = (int)ParameterId.StartFrequency;
            startFrequency.Increment = FrequencyUnits.MHz(1);

            stopFrequency.Label = "Stop Frequency";
            stopFrequency.Max = FrequencyUnits.GHz(999);
            stopFrequency.Min = FrequencyUnits.Hz(1);
            stopFrequency.Step = FrequencyUnits.MHz(1);
            stopFrequency.StepMax = FrequencyUnits.GHz(100);
            stopFrequency.StepMin = FrequencyUnits.Hz(0.001);
            stopFrequency.Type = NumericParameter.ParameterType.Frequency;
            // Default 10 GHz, so the default sweep runs from 1 GHz to 10 GHz.
            stopFrequency.SetValue(FrequencyUnits.GHz(10));
            stopFrequency.Identifier = (int)ParameterId.StopFrequency;
            stopFrequency.Increment = FrequencyUnits.MHz(1);

            // Unitless parameters take raw numbers with no unit helper; at least 2 points are
            // needed, and the default of 51 points across 1 to 10 GHz gives 9 GHz / 50 = 180 MHz
            // between points if they are evenly spaced.
            numberOfPoints.Label = "# of Freq Points";
            numberOfPoints.Max = 25e3;
            numberOfPoints.Min = 2;
            numberOfPoints.Step = 1;
            numberOfPoints.StepMax = 1;
            numberOfPoints.StepMin = 1;
            numberOfPoints.Type = NumericParameter.ParameterType.Unitless;
            numberOfPoints.SetValue(51);
            numberOfPoints.Identifier = (int)ParameterId.NumberOfPoints;
            numberOfPoints.Increment = 1;

            // Samples taken at each frequency; the minimum is 1 and the default is 3000.
            numberOfRMSPoints.Label = "RMS Points Per Freq";
            numberOfRMSPoints.Max = 25e3;
            numberOfRMSPoints.Min = 1;
            numberOfRMSPoints.Step = 1;
            numberOfRMSPoints.StepMax = 1;
            numberOfRMSPoints.StepMin = 1;
            numberOfRMSPoints.Type = NumericParameter.ParameterType.Unitless;
            numberOfRMSPoints.SetValue(3000);
            numberOfRMSPoints.Identifier = (int)ParameterId.NumberOfRMSPoints;
            numberOfRMSPoints.Increment = 1;

            // The default is given as Hz(1000), 1 kHz, within the limits of 1 Hz and 1 MHz.
            iFBW.Label = "IF Bandwidth";
            iFBW.Max = FrequencyUnits.MHz(1);
            iFBW.Min = FrequencyUnits.Hz(1);
            iFBW.Step = FrequencyUnits.MHz(1);
            iFBW.StepMax = FrequencyUnits.GHz(1);
            iFBW.StepMin = FrequencyUnits.Hz(0.001);
            iFBW.Type = NumericParameter.ParameterType.Frequency;
            iFBW.SetValue(FrequencyUnits.Hz(1000));
            iFBW.Identifier = (int)ParameterId.IFBW;
            iFBW.Increment = FrequencyUnits.MHz(1);

            // Uses the Kelvin unit type with a default of 290, the same number AlgorithmParameters
            // starts its Temperature field with.
            temperature.Label = "Temperature";
            temperature.Max = KelvinUnits.Kel(1e5);
            temperature.Min = KelvinUnits.Kel(0.1);
            temperature.Step = KelvinUnits.Kel(1);
            temperature.StepMax = KelvinUnits.Kel(10);
            temperature.StepMin = KelvinUnits.Kel(1);
            temperature.Type = NumericParameter.ParameterType.Kelvin;
            temperature.SetValue(KelvinUnits.Kel(290));
            temperature.Identifier = (int)ParameterId.Temperature;
            temperature.Increment = KelvinUnits.mKel(1);

            // S11 and S22 allow -100 to +100 dB, while S12 and S21 below allow -200 to +200 dB.
            s11.Label = "|S11|";
            s11.Max = LevelUnits.dB(100);
            s11.Min = LevelUnits.dB(-100);
            s11.Step = LevelUnits.dB(1);
            s11.StepMax = LevelUnits.dB(10);
            s11.StepMin = LevelUnits.dB(10);
            s11.Type = NumericParameter.ParameterType.LogPowerRelative;
            s11.SetValue(LevelUnits.dB(-15));
            s11.Identifier = (int)ParameterId.S11;
            s11.Increment = LevelUnits.dB(10);

            s12.Label = "|S12|";
            s12.Max = LevelUnits.dB(200);
            s12.Min = LevelUnits.dB(-200);
            s12.Step = LevelUnits.dB(1);
            s12.StepMax = LevelUnits.dB(10);
            s12.StepMin = LevelUnits.dB(10);
            s12.Type = NumericParameter.ParameterType.LogPowerRelative;
            // Default -30 dB for reverse transmission.
            s12.SetValue(LevelUnits.dB(-30));
            s12.Identifier = (int)ParameterId.S12;
            s12.Increment = LevelUnits.dB(10);

            s21.Label = "|S21|";
            s21.Max = LevelUnits.dB(200);
            s21.Min = LevelUnits.dB(-200);
            s21.Step = LevelUnits.dB(1);
            s21.StepMax = LevelUnits.dB(10);
            s21.StepMin = LevelUnits.dB(10);
            s21.Type = NumericParameter.ParameterType.LogPowerRelative;
            // The only S-parameter with a positive default, +20 dB.
            s21.SetValue(LevelUnits.dB(20));
            s21.Identifier = (int)ParameterId.S21;
            s21.Increment = LevelUnits.dB(10);

            s22.Label = "|S22|";
            s22.Max = LevelUnits.dB(100);
            s22.Min = LevelUnits.dB(-100);
            s22.Step = LevelUnits.dB(1);
            s22.StepMax = LevelUnits.dB(10);
            s22.StepMin = LevelUnits.dB(10);
            s22.Type = NumericParameter.ParameterType.LogPowerRelative;
            s22.SetValue(LevelUnits.dB(-15));
            s22.Identifier = (int)ParameterId.S22;
            s22.Increment = LevelUnits.dB(10);

            // Used as a single value when isFixedNF is true, which is the default set at the end
            // of this method.
            dUTNoiseFigure.Label = "DUT Noise Figure";
            dUTNoiseFigure.Max = LevelUnits.dB(499.99);
            dUTNoiseFigure.Min = LevelUnits.dB(0.01);
            dUTNoiseFigure.Step = LevelUnits.dB(1);
            dUTNoiseFigure.StepMax = LevelUnits.dB(10);
            dUTNoiseFigure.StepMin = LevelUnits.dB(10);
            dUTNoiseFigure.Type = NumericParameter.ParameterType.LogPowerRelative;
            dUTNoiseFigure.SetValue(LevelUnits.dB(3));
            dUTNoiseFigure.Identifier = (int)ParameterId.DUTNoiseFigure;
            dUTNoiseFigure.Increment = LevelUnits.dB(10);

            // Max allows only 1 to 499, while Min allows -500 to 500, so the two ranges overlap;
            // defaults are 10 and 0.
            scaleMax.Label = "Max";
            scaleMax.Max = 499;
            scaleMax.Min = 1;
            scaleMax.Step = 1;
            scaleMax.StepMax = 1;
            scaleMax.StepMin = 1;
            scaleMax.Type = NumericParameter.ParameterType.Unitless;
            scaleMax.SetValue(10);
            scaleMax.Identifier = (int)ParameterId.ScaleMax;
            scaleMax.Increment = 1;

            scaleMin.Label = "Min";
            scaleMin.Max = 500;
            scaleMin.Min = -500;
            scaleMin.Step = 1;
            scaleMin.StepMax = 1;
            scaleMin.StepMin = 1;
            scaleMin.Type = NumericParameter.ParameterType.Unitless;
            scaleMin.SetValue(0);
            scaleMin.Identifier = (int)ParameterId.ScaleMin;
            scaleMin.Increment = 1;

            // The label text is written as a prompt to the user; Max of -0.1 dB keeps every
            // accepted match value below 0 dB.
            receiverMatch.Label = "Enter the worst-case in-band receiver match";
            receiverMatch.Max = LevelUnits.dB(-0.1);
            receiverMatch.Min = LevelUnits.dB(-499.9);
            receiverMatch.Step = LevelUnits.dB(1);
            receiverMatch.StepMax = LevelUnits.dB(10);
            receiverMatch.StepMin = LevelUnits.dB(10);
            receiverMatch.Type = NumericParameter.ParameterType.LogPowerRelative;
            receiverMatch.SetValue(LevelUnits.dB(-20));
            receiverMatch.Identifier = (int)ParameterId.ReceiverMatch;
            receiverMatch.Increment = LevelUnits.dB(10);

            // Same limits and default of -20 dB as the receiver and source match.
            powerSensorMatch.Label = "Enter the worst-case power sensor match";
            powerSensorMatch.Max = LevelUnits.dB(-0.1);
            powerSensorMatch.Min = LevelUnits.dB(-499.9);
            powerSensorMatch.Step = LevelUnits.dB(1);
            powerSensorMatch.StepMax = LevelUnits.dB(10);
            powerSensorMatch.StepMin = LevelUnits.dB(10);
            powerSensorMatch.Type = NumericParameter.ParameterType.LogPowerRelative;
            powerSensorMatch.SetValue(LevelUnits.dB(-20));
            powerSensorMatch.Identifier = (int)ParameterId.PoweSensorMatch;
            powerSensorMatch.Increment = LevelUnits.dB(10);

            sourceMatch.Label = "Enter the worst-case source match";
            sourceMatch.Max = LevelUnits.dB(-0.1);
            sourceMatch.Min = LevelUnits.dB(-499.9);
            sourceMatch.Step = LevelUnits.dB(1);
            sourceMatch.StepMax = LevelUnits.dB(10);
            sourceMatch.StepMin = LevelUnits.dB(10);
            sourceMatch.Type = NumericParameter.ParameterType.LogPowerRelative;
            sourceMatch.SetValue(LevelUnits.dB(-20));
            sourceMatch.Identifier = (int)ParameterId.SourceMatch;
            sourceMatch.Increment = LevelUnits.dB(10);

            // Uses LogPower instead of LogPowerRelative; this and the P1dB parameter below are the
            // only two given that type here.
            rCVRCalPowerLevel.Label = "Enter the power level for receiver calibration";
            rCVRCalPowerLevel.Max = LevelUnits.dB(99.9);
            rCVRCalPowerLevel.Min = LevelUnits.dB(-499.9);
            rCVRCalPowerLevel.Step = LevelUnits.dB(1);
            rCVRCalPowerLevel.StepMax = LevelUnits.dB(10);
            rCVRCalPowerLevel.StepMin = LevelUnits.dB(10);
            rCVRCalPowerLevel.Type = NumericParameter.ParameterType.LogPower;
            rCVRCalPowerLevel.SetValue(LevelUnits.dB(-60));
            rCVRCalPowerLevel.Identifier = (int)ParameterId.ReceiverCalibrationPowerLevel;
            rCVRCalPowerLevel.Increment = LevelUnits.dB(10);

            // The only match or accuracy term whose minimum is 0 dB; the default is 0.1 dB.
            powerSensorAccuracy.Label = "Enter the power sensor accuracy and linearity term (excluding match)";
            powerSensorAccuracy.Max = LevelUnits.dB(499.999);
            powerSensorAccuracy.Min = LevelUnits.dB(0);
            powerSensorAccuracy.Step = LevelUnits.dB(1);
            powerSensorAccuracy.StepMax = LevelUnits.dB(10);
            powerSensorAccuracy.StepMin = LevelUnits.dB(10);
            powerSensorAccuracy.Type = NumericParameter.ParameterType.LogPowerRelative;
            powerSensorAccuracy.SetValue(LevelUnits.dB(0.1));
            powerSensorAccuracy.Identifier = (int)ParameterId.PowerSensorAccuracy;
            powerSensorAccuracy.Increment = LevelUnits.dB(10);

            // Absolute power type with a default of 0 and limits from -99.99 to 499.99.
            rCVR1dBCompressionPoint.Label = "Enter P1dB of the receiver system";
            rCVR1dBCompressionPoint.Max = LevelUnits.dB(499.99);
            rCVR1dBCompressionPoint.Min = LevelUnits.dB(-99.99);
            rCVR1dBCompressionPoint.Step = LevelUnits.dB(1);
            rCVR1dBCompressionPoint.StepMax = LevelUnits.dB(10);
            rCVR1dBCompressionPoint.StepMin = LevelUnits.dB(10);
            rCVR1dBCompressionPoint.Type = NumericParameter.ParameterType.LogPower;
            rCVR1dBCompressionPoint.SetValue(LevelUnits.dB(0));
            rCVR1dBCompressionPoint.Identifier = (int)ParameterId.Receiver1dBCompressionPoint;
            rCVR1dBCompressionPoint.Increment = LevelUnits.dB(10);

            // Counts of averages are unitless, start at 1 and step by 1; this one allows up to
            // 4095.
            pointByPointAveraging.Label = "Enter the number of point-by-point averages used";
            pointByPointAveraging.Max = 4095;
            pointByPointAveraging.Min = 1;
            pointByPointAveraging.Step = 1;
            pointByPointAveraging.StepMax = 1;
            pointByPointAveraging.StepMin = 1;
            pointByPointAveraging.Type = NumericParameter.ParameterType.Unitless;
            pointByPointAveraging.SetValue(1);
            pointByPointAveraging.Identifier = (int)ParameterId.PointByPointAveraging;
            pointByPointAveraging.Increment = 1;

            // Allows up to 1023 sweep-by-sweep averages, default 1.
            sweepBySweepAveraging.Label = "Enter the number of sweep-by-sweep averages used";
            sweepBySweepAveraging.Max = 1023;
            sweepBySweepAveraging.Min = 1;
            sweepBySweepAveraging.Step = 1;
            sweepBySweepAveraging.StepMax = 1;
            sweepBySweepAveraging.StepMin = 1;
            sweepBySweepAveraging.Type = NumericParameter.ParameterType.Unitless;
            sweepBySweepAveraging.SetValue(1);
            sweepBySweepAveraging.Identifier = (int)ParameterId.SweepBySweepAveraging;
            sweepBySweepAveraging.Increment = 1;

            // Max of 0 dB, where the match terms above stop at -0.1 dB; the default is -30 dB.
            terminationReflectionCoefficient.Label = "Enter the worst-case termination reflection coefficient";
            terminationReflectionCoefficient.Max = LevelUnits.dB(0);
            terminationReflectionCoefficient.Min = LevelUnits.dB(-499.9);
            terminationReflectionCoefficient.Step = LevelUnits.dB(1);
            terminationReflectionCoefficient.StepMax = LevelUnits.dB(10);
            terminationReflectionCoefficient.StepMin = LevelUnits.dB(10);
            terminationReflectionCoefficient.Type = NumericParameter.ParameterType.LogPowerRelative;
            terminationReflectionCoefficient.SetValue(LevelUnits.dB(-30));
            terminationReflectionCoefficient.Identifier = (int)ParameterId.TerminationReflectionCoefficient;
            terminationReflectionCoefficient.Increment = LevelUnits.dB(10);

            // The plot type starts as uncertainty versus frequency and all four flags start true,
            // selecting fixed noise figure, fixed S-parameters, non-frequency-converting operation
            // and automatic scaling.
            selectedPlotType.SetValue(PlotType.UncVsFreq);
            isFixedNF.SetValue(true);
            isNonFrequnecyConverting.SetValue(true);
            isFixedDUTSParameter.SetValue(true);
            isAutoScale.SetValue(true);
        }

        #endregion

        #region DEFINE IDS
        /// <summary>
        /// Members have no explicit values, so they are numbered from 0 in the order listed
        /// (ReceiverGain 0, S11 9, TerminationReflectionCoefficient 24); inserting or reordering
        /// members changes every later identifier assigned in DefaultAllParameters.
        /// </summary>
        public enum ParameterId
        {
            ReceiverGain,
            ReceiverNoiseFigure,
            DesiredUncertainty,
            StartFrequency,
            StopFrequency,
            NumberOfPoints,
            NumberOfRMSPoints,
            IFBW,
            Temperature,
            S11,
            S12,
            S21,
            S22,
            DUTNoiseFigure,
            ScaleMax,
            ScaleMin,
            ReceiverMatch,
            /// <summary>
            /// Assigned to powerSensorMatch.Identifier under this exact spelling, so renaming it
            /// means changing that line too.
            /// </summary>
            PoweSensorMatch,
            SourceMatch,
            ReceiverCalibrationPowerLevel,
            PowerSensorAccuracy,
            Receiver1dBCompressionPoint,
            PointByPointAveraging,
            SweepBySweepAveraging,
            /// <summary>
            /// The trailing comma after the last member is allowed in C# and has no effect on the
            /// numbering.
            /// </summary>
            TerminationReflectionCoefficient,
        };
        #endregion
    }
}
