/*
 * Wraps a single ParameterInstances object, handed in at construction, behind one typed entry
 * point for the presentation layer. The constructor keeps that reference and then builds one
 * NumericParameterPresenter per numeric parameter, so each numeric getter returns an object
 * created once and reused for the life of this instance. The flags, plot type, auto-scale setting
 * and loaded splines are not cached here: each get or set reaches the matching member of the
 * shared ParameterInstances at the moment of the call. Changes made by any other holder of that
 * object are therefore seen at once.
 */
using CenterSpace.NMath.Core;
using Parameters;

namespace Presenters
{
    /// <summary>
    /// Presenter facade over one shared ParameterInstances. Numeric parameters are exposed as
    /// read-only presenters. Splines are write-only; flags, plot type and auto-scale are read and
    /// written straight through to the shared instances.
    /// </summary>
    public class ParameterAccess : IParameterAccess
    {
        /// <summary>
        /// Shared store for every pass-through property below. A null argument fails in
        /// CreateParameterPresenters as soon as its first member is read.
        /// </summary>
        private ParameterInstances parameterInstances;

        /// <summary>
        /// Numeric presenters, each wrapping the same-named member of parameterInstances. Each is
        /// assigned once in CreateParameterPresenters and never reassigned afterwards.
        /// </summary>
        private NumericParameterPresenter startFrequency;
        private NumericParameterPresenter stopFrequency;
        private NumericParameterPresenter numberOfPoints;
        private NumericParameterPresenter receiverGain;
        private NumericParameterPresenter receiverNoiseFigure;
        private NumericParameterPresenter desiredUncertainty;
        private NumericParameterPresenter numberOfRMSPoints;
        private NumericParameterPresenter iFBW;
        private NumericParameterPresenter temperature;
        private NumericParameterPresenter s11;
        private NumericParameterPresenter s12;
        private NumericParameterPresenter s21;
        private NumericParameterPresenter s22;
        private NumericParameterPresenter dUTNoiseFigure;
        private NumericParameterPresenter scaleMax;
        private NumericParameterPresenter scaleMin;
        private NumericParameterPresenter receiverMatch;
        private NumericParameterPresenter powerSensorMatch;
        private NumericParameterPresenter sourceMatch;
        private NumericParameterPresenter rCVRCalPowerLevel;
        private NumericParameterPresenter powerSensorAccuracy;

        /// <summary>
        /// This second group is built and exposed exactly like the fields above; the blank line
        /// only separates them visually.
        /// </summary>
        private NumericParameterPresenter rCVR1dBCompressionPoint;
        private NumericParameterPresenter pointByPointAveraging;
        private NumericParameterPresenter sweepBySweepAveraging;
        private NumericParameterPresenter terminationReflectionCoefficient;

        private bool isFixedDUTSParameter;
        private bool isNonFrequnecyConverting;

        private LinearSpline interPolationLoaded_ms11;
        private LinearSpline interPolationLoaded_as11;
        private LinearSpline interPolationLoaded_ms12;
        private LinearSpline interPolationLoaded_as12;
        private LinearSpline interPolationLoaded_ms21;
        private LinearSpline interPolationLoaded_as21;
        private LinearSpline interPolationLoaded_ms22;
        private LinearSpline interPolationLoaded_as22;


        private LinearSpline interPolationLoadedGainConversion_Gain;
        private LinearSpline interPolationLoadedNF;

        private PlotType selectedPlotType;

        private bool isAutoScale;

        /// <summary>
        /// Getters hand out the stored presenters rather than new ones, so two callers of
        /// StartFrequency get the same object and see each other's effects on it.
        /// </summary>
        public NumericParameterPresenter StartFrequency
        {
            get { return startFrequency; }
        }

        public NumericParameterPresenter StopFrequency
        {
            get { return stopFrequency; }
        }

        public NumericParameterPresenter NumberOfPoints
        {
            get { return numberOfPoints; }
        }

        public NumericParameterPresenter ReceiverGain
        {
            get { return receiverGain; }
        }

        public NumericParameterPresenter ReceiverNoiseFigure
        {
            get { return receiverNoiseFigure; }
        }

        public NumericParameterPresenter DesiredUncertainty
        {
            get { return desiredUncertainty; }
        }

        public NumericParameterPresenter NumberOfRMSPoints
        {
            get { return numberOfRMSPoints; }
        }

        public NumericParameterPresenter IFBW
        {
            get { return iFBW; }
        }

        public NumericParameterPresenter Temperature
        {
            get { return temperature; }
        }

        /// <summary>
        /// The S-parameter presenters map one to one by index, for example S12 wraps parameters.s12
        /// and S21 wraps parameters.s21, with no swapping of indices done here.
        /// </summary>
        public NumericParameterPresenter S11
        {
            get { return s11; }
        }

        public NumericParameterPresenter S12
        {
            get { return s12; }
        }

        public NumericParameterPresenter S21
        {
            get { return s21; }
        }

        public NumericParameterPresenter S22
        {
            get { return s22; }
        }

        public NumericParameterPresenter DUTNoiseFigure
        {
            get { return dUTNoiseFigure; }
        }

        public NumericParameterPresenter ScaleMax
        {
            get { return scaleMax; }
        }

        public NumericParameterPresenter ScaleMin
        {
            get { return scaleMin; }
        }

        public NumericParameterPresenter ReceiverMatch
        {
            get { return receiverMatch; }
        }

        public NumericParameterPresenter PowerSensorMatch
        {
            get { return powerSensorMatch; }
        }

        public NumericParameterPresenter SourceMatch
        {
            get { return sourceMatch; }
        }

        public NumericParameterPresenter RCVRCalPowerLevel
        {
            get { return rCVRCalPowerLevel; }
        }

        public NumericParameterPresenter PowerSensorAccuracy
        {
            get { return powerSensorAccuracy; }
        }

        public NumericParameterPresenter RCVR1dBCompressionPoint
        {
            get { return rCVR1dBCompressionPoint; }
        }

        public NumericParameterPresenter PointByPointAveraging
        {
            get { return pointByPointAveraging; }
        }

        public NumericParameterPresenter SweepBySweepAveraging
        {
            get { return sweepBySweepAveraging; }
        }

        public NumericParameterPresenter TerminationReflectionCoefficient
        {
            get { return terminationReflectionCoefficient; }
        }

        /// <summary>
        /// These flags have no backing state here; they are written to and read from
        /// parameterInstances.
        /// </summary>
        public bool IsFixedNF
        {
            // Value is read on every get, so the result reflects the latest SetValue made through
            // any holder of the shared instances, not just this one.
            get { return parameterInstances.isFixedNF.Value; }
            set { parameterInstances.isFixedNF.SetValue(value); }
        }

        public bool IsFixedDUTSParameter
        {
            // Same pass-through pattern as IsFixedNF, targeting isFixedDUTSParameter in the shared
            // instances.
            get { return parameterInstances.isFixedDUTSParameter.Value; }
            set { parameterInstances.isFixedDUTSParameter.SetValue(value); }
        }

        public bool IsNonFrequnecyConverting
        {
            // The property keeps the member's spelling, so the getter and setter match
            // parameterInstances.isNonFrequnecyConverting by name.
            get { return parameterInstances.isNonFrequnecyConverting.Value; }
            set { parameterInstances.isNonFrequnecyConverting.SetValue(value); }
        }

        /// <summary>
        /// Each spline setter targets the parameter with the same suffix: ms11 goes to
        /// interPolationLoaded_ms11, as11 goes to interPolationLoaded_as11, and so on through as22.
        /// Reading a spline back must go through ParameterInstances itself.
        /// </summary>
        public LinearSpline InterPolationLoaded_ms11
        {
            set { parameterInstances.interPolationLoaded_ms11.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_as11
        {
            set { parameterInstances.interPolationLoaded_as11.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_ms12
        {
            set { parameterInstances.interPolationLoaded_ms12.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_as12
        {
            set { parameterInstances.interPolationLoaded_as12.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_ms21
        {
            set { parameterInstances.interPolationLoaded_ms21.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_as21
        {
            set { parameterInstances.interPolationLoaded_as21.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_ms22
        {
            set { parameterInstances.interPolationLoaded_ms22.SetValue(value); }
        }

        public LinearSpline InterPolationLoaded_as22
        {
            set { parameterInstances.interPolationLoaded_as22.SetValue(value); }
        }

        /// <summary>
        /// The gain-conversion and noise-figure splines follow the same write-through pattern as
        /// the S-parameter splines above.
        /// </summary>
        public LinearSpline InterPolationLoadedGainConversion_Gain
        {
            set { parameterInstances.interPolationLoadedGainConversion_Gain.SetValue(value); }
        }

        public LinearSpline InterPolationLoadedNF
        {
            set { parameterInstances.interPolationLoadedNF.SetValue(value); }
        }

        public PlotType SelectedPlotType
        {
            // Plot type and auto-scale are read back from the shared instances on each access. A
            // value set through another ParameterAccess built on the same ParameterInstances is
            // therefore visible here.
            get { return parameterInstances.selectedPlotType.Value; }
            set { parameterInstances.selectedPlotType.SetValue(value); }
        }

        public bool IsAutoScale
        {
            get { return parameterInstances.isAutoScale.Value; }
            set { parameterInstances.isAutoScale.SetValue(value); }
        }

        /// <summary>
        /// Presenters are built eagerly here, so the members of parameterInstances they wrap are
        /// read at this moment. Replacing one of those members on the instances object later does
        /// not change the presenter already built from the earlier one.
        /// </summary>
        public ParameterAccess(ParameterInstances parameterInstances)
        {
            this.parameterInstances = parameterInstances;

            // The reference is stored before the presenters are built, so the pass-through
            // properties and the presenters refer to the same instances object.
            CreateParameterPresenters(parameterInstances);
        }

        /// <summary>
        /// Builds 25 presenters, one per numeric field of this class, in a single pass. Adding a
        /// numeric parameter means adding a field, a getter and a line here; a field left out stays
        /// null and its getter returns null.
        /// </summary>
        private void CreateParameterPresenters(ParameterInstances parameters)
        {
            startFrequency = new NumericParameterPresenter(parameters.startFrequency);
            stopFrequency = new NumericParameterPresenter(parameters.stopFrequency);
            numberOfPoints = new NumericParameterPresenter(parameters.numberOfPoints);
            receiverGain = new NumericParameterPresenter(parameters.receiverGain);
            receiverNoiseFigure = new NumericParameterPresenter(parameters.receiverNoiseFigure);
            desiredUncertainty = new NumericParameterPresenter(parameters.desiredUncertainty);
            numberOfRMSPoints = new NumericParameterPresenter(parameters.numberOfRMSPoints);
            iFBW = new NumericParameterPresenter(parameters.iFBW);
            temperature = new NumericParameterPresenter(parameters.temperature);
            // Each S-parameter presenter is built from the member with the same index, keeping S12
            // and S21 distinct.
            s11 = new NumericParameterPresenter(parameters.s11);
            s12 = new NumericParameterPresenter(parameters.s12);
            s21 = new NumericParameterPresenter(parameters.s21);
            s22 = new NumericParameterPresenter(parameters.s22);
            dUTNoiseFigure = new NumericParameterPresenter(parameters.dUTNoiseFigure);
            scaleMax = new NumericParameterPresenter(parameters.scaleMax);
            scaleMin = new NumericParameterPresenter(parameters.scaleMin);
            receiverMatch = new NumericParameterPresenter(parameters.receiverMatch);
            powerSensorMatch = new NumericParameterPresenter(parameters.powerSensorMatch);
            sourceMatch = new NumericParameterPresenter(parameters.sourceMatch);
            rCVRCalPowerLevel = new NumericParameterPresenter(parameters.rCVRCalPowerLevel);
            powerSensorAccuracy = new NumericParameterPresenter(parameters.powerSensorAccuracy);
            // These last four lines fill the second field group. Each line is independent, so
            // their order has no effect on the result.
            rCVR1dBCompressionPoint = new NumericParameterPresenter(parameters.rCVR1dBCompressionPoint);
            pointByPointAveraging = new NumericParameterPresenter(parameters.pointByPointAveraging);
            sweepBySweepAveraging = new NumericParameterPresenter(parameters.sweepBySweepAveraging);
            terminationReflectionCoefficient = new NumericParameterPresenter(parameters.terminationReflectionCoefficient);
        }
    }
}
