/*
 * Exposes each user-editable setting as its NumericParameterPresenter rather than as a bare
 * number. Callers can therefore read a setting in X1 or base units, subscribe to its
 * ValueChangeEvent, or set it from entered text. All 25 properties are get-only, so a value
 * changes through the returned presenter and never by replacing it.
 */
namespace Presenters
{
    interface IParameterAccess
    {
        NumericParameterPresenter StartFrequency { get; }

        NumericParameterPresenter StopFrequency { get; }

        NumericParameterPresenter NumberOfPoints { get; }

        NumericParameterPresenter ReceiverGain { get; }

        NumericParameterPresenter ReceiverNoiseFigure { get; }

        NumericParameterPresenter DesiredUncertainty { get; }

        NumericParameterPresenter NumberOfRMSPoints { get; }

        NumericParameterPresenter IFBW { get; }

        NumericParameterPresenter Temperature { get; }

        NumericParameterPresenter S11 { get; }

        NumericParameterPresenter S12 { get; }

        NumericParameterPresenter S21 { get; }

        NumericParameterPresenter S22 { get; }

        NumericParameterPresenter DUTNoiseFigure { get; }

        /// <summary>
        /// ScaleMax and ScaleMin have no counterpart in IParameterGetters.
        /// </summary>
        NumericParameterPresenter ScaleMax { get; }

        NumericParameterPresenter ScaleMin { get; }

        NumericParameterPresenter ReceiverMatch { get; }

        NumericParameterPresenter PowerSensorMatch { get; }

        NumericParameterPresenter SourceMatch { get; }

        NumericParameterPresenter RCVRCalPowerLevel { get; }

        NumericParameterPresenter PowerSensorAccuracy { get; }

        NumericParameterPresenter RCVR1dBCompressionPoint { get; }

        NumericParameterPresenter PointByPointAveraging { get; }

        NumericParameterPresenter SweepBySweepAveraging { get; }

        NumericParameterPresenter TerminationReflectionCoefficient { get; }
    }
}
