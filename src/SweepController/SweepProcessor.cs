using System;
using System.Collections.Generic;
using System.Linq;

using Parameters;
using CalculateEngine;
using GraphPresenter;

// Included .net dlls.
using CenterSpace.NMath.Core;

namespace SweepController
{
    /// <summary>
    /// SweepProcessor module.
    /// </summary>
    public class SweepProcessor : ISweepProcessor
    {
        #region Constructor

        /// <summary>
        /// SweepProcessor contructor.
        /// </summary>
        /// <param name="ParameterGettersPointer">ParameterGetters Pointer.</param>
        /// <param name="GraphPresenterObj">Graph Presenter Object.</param>
        public SweepProcessor(Parameters.ParameterGetters ParameterGettersPointer, GraphPresenter.IGraphPresenter GraphPresenterObj)
        {
            // The engine error event is subscribed once here and forwards for the whole life of
            // this object.
            calculateEngineObj = new MonteCarloAlgorithm();
            calculateEngineObj.ErrorEvent += new CalculateEngine.ErrorEventDelegate(calculateEngineObj_ErrorEvent);

            // List initiation.

            SweepUncertaintyFrequencyDataStruct.UpperUncertaintyDataList = new List<double>();
            SweepUncertaintyFrequencyDataStruct.LowerUncertaintyDataList = new List<double>();
            SweepUncertaintyFrequencyDataStruct.NoiseFigureDataList = new List<double>();
            SweepUncertaintyFrequencyDataStruct.FrequencyDataList = new List<double>();
            SweepUncertaintyGainDataStruct.UpperUncertaintyDataList = new List<double>();
            SweepUncertaintyGainDataStruct.LowerUncertaintyDataList = new List<double>();
            SweepUncertaintyGainDataStruct.NoiseFigureDataList = new List<double>();
            SweepUncertaintyGainDataStruct.GainDataList = new List<double>();
            SweepGainFrequencyDataStruct.GainDataList = new List<double>();
            SweepGainFrequencyDataStruct.FrequnecyDataList = new List<double>();

            algoParametersObj = new AlgorithmParameters();

            this.ParameterGettersPointer = ParameterGettersPointer;
            this.GraphPresenterObj = GraphPresenterObj;
        }

        #endregion

        #region Variables

        // CONSTANSTS
        private const int EXPONENT_DIVIDER_10 = 10;
        private const int EXPONENT_DIVIDER_20 = 20;
        private const int LOG_BASE = 10;
        private const double PERFECT_SQUARE = 2.0;
        private const double FREQUENCY_LOWERRANGE_HZ = 2e6;
        private const double FREQUENCY_UPPERRANGE_HZ = 65e9;
        private const double BOLTZMANN_CONSTANT = 1.3807e-23;
        private const double NetIFBWLowerLimit = 10;
        private const int SweepBySweepAveragingUpperLimit = 10;
        private const int NumberRMSPointsUpperLimit = 10000;

        // PUBLIC VARIABLES ARE INITILIZED FROM PARAMETER GETTERS MODELE.
        // VIA METHOD "GetUserParameter".

        // MEASUREMET SETTINGS - USER PARAMETERS.
        private int numberOfSamplePoints;
        private List<double> sweepFrequnecyList;

        // MEASUREMENT PLOTTYPE.
        private Parameters.PlotType selectedPlotType;

        // DUT PARAMETERS.
        private double s11UserParameter;
        private double s12UserParameter;
        private double s21UserParameter;
        private double s22UserParameter;
        private LinearSpline interPolationLoaded_ms11;
        private LinearSpline interPolationLoaded_ms12;
        private LinearSpline interPolationLoaded_ms21;
        private LinearSpline interPolationLoaded_ms22;
        private LinearSpline interPolationLoaded_as11;
        private LinearSpline interPolationLoaded_as12;
        private LinearSpline interPolationLoaded_as21;
        private LinearSpline interPolationLoaded_as22;

        // NF TYPES.
        private bool isFixedNF;
        private double fixedDUTNFUserParameter;
        private LinearSpline interPolationLoadedNF;

        // Gain TYPES.
        private bool isNonFrequnecyConverting;
        private bool isFixedDUTSParameter;
        private LinearSpline interPolationLoadedGainConversion_Gain;

        // RECEIVER PARAMETERS.
        private double rCVRNoiseFigure;
        private double temperature;
        private double effectiveBW;
        private double rCVRGain;
        private double terminationMatch;
        private double rCVRMatch;
        private double rCVR1dBCompressionPoint;
        private double netIFBW;
        private int numberRMSPoints;
        private int numberSweepSweepAveraging;

        // POWER SENSOR PARAMETERS.
        private double powerSensorAccuracy;
        private double sourceMatch;
        private double rCVRCalPowerLevel;
        private double powerSensorMatch;

        // DESIRED UNCERTAINTY PARAMETER.
        private double desiredUncertaintyValue;

        // DUT GAIN SWEEP LIST.
        private List<double> dUTGain21List;

        // INTERFACE VARIABLES.
        public GraphPresenter.IGraphPresenter GraphPresenterObj;
        public Parameters.ParameterGetters ParameterGettersPointer;
        public CalculateEngine.AlgorithmParameters algoParametersObj;

        /// <summary>
        /// The delegate fields are written only through compare-and-swap loops in the add and
        /// remove accessors, so concurrent subscriptions are not lost.
        /// </summary>
        private SweepProcessor.PercentageCompleteEventDelegate PercentageCompleteEventDelegateObj;
        private SweepProcessor.ErrorEventDelegate ErrorEventDelegateObj;

        // Public events interface variables.
        public event PercentageCompleteEventDelegate PercentageCompleteEvent
        {
            add
            {
                PercentageCompleteEventDelegate handler = PercentageCompleteEventDelegateObj;
                PercentageCompleteEventDelegate assumed;

                do
                {
                    assumed = handler;
                    PercentageCompleteEventDelegate newEvent = (PercentageCompleteEventDelegate)Delegate.Combine(assumed, value);
                    // The loop retries until no other thread has replaced the field between the
                    // read and the swap.
                    handler = System.Threading.Interlocked.CompareExchange
                        <PercentageCompleteEventDelegate>(ref PercentageCompleteEventDelegateObj, newEvent, assumed);
                } while (handler != assumed);
            }
            remove
            {
                PercentageCompleteEventDelegate handler = PercentageCompleteEventDelegateObj;
                PercentageCompleteEventDelegate assumed;

                do
                {
                    assumed = handler;
                    PercentageCompleteEventDelegate newEvent = (PercentageCompleteEventDelegate)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange
                        <PercentageCompleteEventDelegate>(ref PercentageCompleteEventDelegateObj, newEvent, assumed);
                } while (handler != assumed);
            }
        }
        public event ErrorEventDelegate ErrorEvent
        {
            add
            {
                ErrorEventDelegate handler = ErrorEventDelegateObj;
                ErrorEventDelegate assumed;

                do
                {
                    assumed = handler;
                    ErrorEventDelegate newEvent = (ErrorEventDelegate)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange
                        <ErrorEventDelegate>(ref ErrorEventDelegateObj, newEvent, assumed);
                } while (handler != assumed);
            }
            remove
            {
                ErrorEventDelegate handler = ErrorEventDelegateObj;
                ErrorEventDelegate assumed;

                do
                {
                    assumed = handler;
                    ErrorEventDelegate newEvent = (ErrorEventDelegate)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange
                        <ErrorEventDelegate>(ref ErrorEventDelegateObj, newEvent, assumed);
                } while (handler != assumed);
            }
        }

        // CALULATION ENGINE INTERFACE VARIABLE.
        private CalculateEngine.ICalculateEngine calculateEngineObj;

        // RESULT VARIABLES.
        private UncertaintyForFrequnecyStruct SweepUncertaintyFrequencyDataStruct = new UncertaintyForFrequnecyStruct();
        private UncertaintyForGainStruct SweepUncertaintyGainDataStruct = new UncertaintyForGainStruct();
        private GainForFrequnecyStruct SweepGainFrequencyDataStruct = new GainForFrequnecyStruct();

        #endregion

        #region Delegates

        public delegate void ErrorEventDelegate(object sender, ErrorEventArgs e);
        public delegate void PercentageCompleteEventDelegate(object sender, PercentageCompleteEventArgs e);

        #endregion

        #region EventHandling

        /// <summary>
        /// Error event handler. Triggers RaiseErrorEvent
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">sender.ErrorEventArgs</param>
        private void calculateEngineObj_ErrorEvent(object sender, ErrorEventArgs e)
        {
            // Engine errors are forwarded as this object's error event, carrying only the message
            // text.
            RaiseErrorEvent(e.errorMessage);
        }

        #endregion

        #region Sweep Methods

        /// <summary>
        /// Sweeps the uncertainty of the frequency.
        /// </summary>
        public void SweepUncertaintyFrequnecy()
        {
            try
            {
                DoubleComplex S11 = new DoubleComplex();
                DoubleComplex S12 = new DoubleComplex();
                DoubleComplex S21 = new DoubleComplex();
                DoubleComplex S22 = new DoubleComplex();

                // Get user parameter.
                GetUserParameter();

                // InitCalculateEngine
                InitCalculateEngine();

                // Clear data.
                ClearSweepDataVaribles();

                // Loop.
                for (int i = 0; i < NumberOfSamplePoints; i++)
                {
                    // Calculate.
                    double FrequencyValue = SweepFrequnecyList[i]; // Hz.

                    double inputDutNF = CalculateDUTNoiseFigure(FrequencyValue);
                    double baselineLoadedLinearGain = CalculateBaseLineGain(FrequencyValue, ref S11, ref S12, ref S21, ref S22);

                    double NoiseFloor = CalculateNoiseFloor(FrequencyValue);

                    double NominalCalibNoisePower = 0;
                    double nominalComponents = CalculateNominalComponents(inputDutNF, baselineLoadedLinearGain, NoiseFloor, ref NominalCalibNoisePower);

                    double UpperMC = 0, LowerMC = 0;
                    calculateEngineObj.CalculateUncertainty(S11, S12, S21, S22, NoiseFloor, inputDutNF,
                        nominalComponents, NominalCalibNoisePower, baselineLoadedLinearGain, algoParametersObj, ref UpperMC, ref LowerMC);

                    // Test for for wrong results.
                    double tempUpperUncertaintyData = 0;
                    double tempLowerUncertaintyData = 0;
                    if (i > 0)
                    {
                        tempLowerUncertaintyData = SweepUncertaintyFrequencyDataStruct.LowerUncertaintyDataList[i - 1];
                        tempUpperUncertaintyData = SweepUncertaintyFrequencyDataStruct.UpperUncertaintyDataList[i - 1];
                    }

                    // A NaN or infinite bound is replaced by the bound of the previous point, or
                    // by 0 at the first point, and an error event is raised. The list is therefore
                    // never given a non-finite value.
                    CheckUncertaintyInvalidValues(tempUpperUncertaintyData, tempLowerUncertaintyData, ref UpperMC, ref LowerMC);

                    // Cast data for ploting
                    {
                        SweepUncertaintyFrequencyDataStruct.UpperUncertaintyDataList.Add(UpperMC);
                        SweepUncertaintyFrequencyDataStruct.LowerUncertaintyDataList.Add(LowerMC);

                        // This converts the linear DUT noise figure back to dB. Example: a linear
                        // value of 2 gives about 3.01 dB.
                        SweepUncertaintyFrequencyDataStruct.NoiseFigureDataList.Add(EXPONENT_DIVIDER_10 * NMathFunctions.Log10(inputDutNF));
                        // Frequencies are stored in GHz for plotting, while all calculations use
                        // Hz.
                        SweepUncertaintyFrequencyDataStruct.FrequencyDataList.Add(FrequencyValue / 1e9);

                        // Plot data.
                        GraphPresenterObj.PlotData(SweepUncertaintyFrequencyDataStruct);
                    }

                    // The value passed is the count of completed points, not a percentage. It
                    // equals a percentage only when NumberOfSamplePoints is 100.
                    RaisePercentageCompleteEvent(i + 1);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sweeps the gain.
        /// </summary>
        public void SweepGain()
        {
            try
            {
                DoubleComplex S11 = new DoubleComplex();
                DoubleComplex S12 = new DoubleComplex();
                DoubleComplex S21 = new DoubleComplex();
                DoubleComplex S22 = new DoubleComplex();

                // Get user parameter.
                GetUserParameter();

                // Init engines.
                InitCalculateEngine();

                int j = 0;

                // Clear sweep list.
                ClearSweepDataVaribles();

                for (int i = 0; i < NumberOfSamplePoints; i++)
                {
                    // Calculate.
                    double FrequencyValue = SweepFrequnecyList[j]; // Frequnecy for DUT S-Parameters.

                    double inputDutNF = CalculateDUTNoiseFigure(FrequencyValue); // load interpolation result using FrequencyValue as input.
                    // DUTGain21List[i] runs from 0 dB to +40 dB in equal steps and sets S21
                    // directly. The frequency only drives S11, S12 and S22.
                    double baselineLoadedLinearGain = SweepGain_CalculateBaseLineGain(FrequencyValue, DUTGain21List[i], ref S11, ref S12, ref S21, ref S22);

                    double NoiseFloor = CalculateNoiseFloor(FrequencyValue);

                    double nominalCalibNoisePower = 0;
                    double nominalComponents = CalculateNominalComponents(inputDutNF, baselineLoadedLinearGain, NoiseFloor, ref nominalCalibNoisePower);

                    double UpperMC = 0;
                    double LowerMC = 0;
                    calculateEngineObj.CalculateUncertainty(S11, S12, S21, S22, NoiseFloor, inputDutNF,
                        nominalComponents, nominalCalibNoisePower, baselineLoadedLinearGain, algoParametersObj, ref UpperMC, ref LowerMC);

                    // Test for for wrong results.
                    double tempUpperUncertaintyData = 0;
                    double tempLowerUncertaintyData = 0;
                    if (i > 0)
                    {
                        tempLowerUncertaintyData = SweepUncertaintyGainDataStruct.LowerUncertaintyDataList[i - 1];
                        tempUpperUncertaintyData = SweepUncertaintyGainDataStruct.UpperUncertaintyDataList[i - 1];
                    }

                    // Same rule as the frequency sweep. The previous point is read from the gain
                    // lists, which were cleared together with the others, so index i-1 always
                    // exists when i > 0.
                    CheckUncertaintyInvalidValues(tempUpperUncertaintyData, tempLowerUncertaintyData, ref UpperMC, ref LowerMC);

                    // Cast data for ploting
                    {
                        SweepUncertaintyGainDataStruct.UpperUncertaintyDataList.Add(UpperMC);
                        SweepUncertaintyGainDataStruct.LowerUncertaintyDataList.Add(LowerMC);

                        SweepUncertaintyGainDataStruct.NoiseFigureDataList.Add(EXPONENT_DIVIDER_10 * NMathFunctions.Log10(inputDutNF));
                        SweepUncertaintyGainDataStruct.GainDataList.Add(DUTGain21List[i]);

                        // Plot data.
                        GraphPresenterObj.PlotData(SweepUncertaintyGainDataStruct);
                    }

                    RaisePercentageCompleteEvent(i + 1);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The first two arguments are the fallback values, the previous point's bounds, not new
        /// results. Each bound is checked on its own, so one sweep point can raise two error
        /// events.
        /// </summary>
        public void CheckUncertaintyInvalidValues(double newUpperUncertainty, double newLowerUncertainty, ref double upperUncertainty, ref double lowerUncertainty)
        {
            // if the calculated value is invalid
            // use the previous
            // and record error
            if (Double.IsInfinity(upperUncertainty) || Double.IsNaN(upperUncertainty))
            {
                upperUncertainty = newUpperUncertainty;
                RaiseErrorEvent("Some calculated values are constrained to upper/lower limits");
            }
            if (Double.IsInfinity(lowerUncertainty) || Double.IsNaN(lowerUncertainty))
            {
                lowerUncertainty = newLowerUncertainty;
                RaiseErrorEvent("Some calculated values are constrained to upper/lower limits");
            }
        }

        /// <summary>
        /// Sweeps the gain frequnecy.
        /// </summary>
        public void SweepGainFrequnecy()
        {
            try
            {
                DoubleComplex S11 = new DoubleComplex();
                DoubleComplex S12 = new DoubleComplex();
                DoubleComplex S21 = new DoubleComplex();
                DoubleComplex S22 = new DoubleComplex();

                // Get user parameter.
                GetUserParameter();

                // InitCalculateEngine
                InitCalculateEngine();

                // Clear sweep list.
                ClearSweepDataVaribles();

                // Loop.
                for (int i = 0; i < NumberOfSamplePoints; i++)
                {
                    // Calculate.
                    double FrequencyValue = SweepFrequnecyList[i]; // Hz.

                    double inputDutNF = CalculateDUTNoiseFigure(FrequencyValue);
                    double baselineLoadedLinearGain = CalculateBaseLineGain(FrequencyValue, ref S11, ref S12, ref S21, ref S22);

                    double NoiseFloor = CalculateNoiseFloor(FrequencyValue);

                    double Gain = 0.0, AverageNaturalResponse = 0.0;
                    calculateEngineObj.CalculateGain(S11, S12, S21, S22, NoiseFloor, inputDutNF,
                        baselineLoadedLinearGain, algoParametersObj, ref Gain, ref AverageNaturalResponse);

                    // Non-finite gain falls back to the previous plotted gain, or to 0 at the
                    // first point, so the plot never receives NaN or infinity. The error event is
                    // raised every time this happens.
                    if (Double.IsInfinity(Gain) || Double.IsNaN(Gain))
                    {
                        if (i == 0)
                        {
                            Gain = 0;
                        }
                        else
                        {
                            Gain = SweepGainFrequencyDataStruct.GainDataList[i - 1];
                        }
                        RaiseErrorEvent("Some calculated values are constrained to upper/lower limits");
                    }

                    // Cast data for ploting
                    {
                        SweepGainFrequencyDataStruct.GainDataList.Add(Gain);
                        SweepGainFrequencyDataStruct.FrequnecyDataList.Add(FrequencyValue / 1e9);

                        // Plot data.
                        GraphPresenterObj.PlotData(SweepGainFrequencyDataStruct);
                    }

                    RaisePercentageCompleteEvent(i + 1);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region Differentiate Methods

        /// <summary>
        /// Calculates the DUT noise figure.
        /// </summary>
        /// <param name="frequencyValue">The frequency value.</param>
        /// <returns>DUT Noise Figure in linear units</returns>
        public double CalculateDUTNoiseFigure(double frequencyValue)
        {
            double temp = 0;
            if (IsFixedNF)
            {
                temp = LogToLinearConversionDivider10(FixedDUTNFUserParameter);
            }
            else
            {
                // The spline holds the noise figure in dB against Hz. The result is converted to
                // linear power, so 3 dB gives about 1.995.
                temp = LogToLinearConversionDivider10(InterPolationLoadedNF.Evaluate(frequencyValue));
            }

            return temp; // input_DUT_NF.
        }

        /// <summary>
        /// Calculates the base line gain.
        /// </summary>
        /// <param name="frequencyValue">The frequency value.</param>
        /// <param name="S11">The S11.</param>
        /// <param name="S12">The S12.</param>
        /// <param name="S21">The S21.</param>
        /// <param name="S22">The S22.</param>
        /// <returns></returns>
        public double CalculateBaseLineGain(double frequencyValue, ref DoubleComplex S11, ref DoubleComplex S12, ref DoubleComplex S21, ref DoubleComplex S22)
        {
            if (IsNonFrequnecyConverting)
            {
                if (IsFixedDUTSParameter)
                {
                    // Fixed S-parameters become real magnitudes with no phase. Dividing by 20
                    // converts voltage-ratio dB, so -20 dB gives 0.1.
                    S11 = new DoubleComplex(LogToLinearConversionDivider20(S11UserParameter));
                    S12 = new DoubleComplex(LogToLinearConversionDivider20(S12UserParameter));
                    S21 = new DoubleComplex(LogToLinearConversionDivider20(S21UserParameter));
                    S22 = new DoubleComplex(LogToLinearConversionDivider20(S22UserParameter));
                }
                else
                {
                    double magnitude = InterPolationLoaded_ms11.Evaluate(frequencyValue);
                    double angle = InterPolationLoaded_as11.Evaluate(frequencyValue);
                    // The wrap adds or subtracts one turn only, so input must lie within (-2π, 2π)
                    // for the result to fall in [-π, π]. The angle is treated as radians by Cos
                    // and Sin.
                    angle = phaseWrap(angle);
                    S11 = new DoubleComplex(magnitude * NMathFunctions.Cos(angle), magnitude * NMathFunctions.Sin(angle));

                    magnitude = InterPolationLoaded_ms12.Evaluate(frequencyValue);
                    angle = InterPolationLoaded_as12.Evaluate(frequencyValue);
                    angle = phaseWrap(angle);
                    S12 = new DoubleComplex(magnitude * NMathFunctions.Cos(angle), magnitude * NMathFunctions.Sin(angle));

                    magnitude = InterPolationLoaded_ms21.Evaluate(frequencyValue);
                    angle = InterPolationLoaded_as21.Evaluate(frequencyValue);
                    angle = phaseWrap(angle);
                    S21 = new DoubleComplex(magnitude * NMathFunctions.Cos(angle), magnitude * NMathFunctions.Sin(angle));

                    magnitude = InterPolationLoaded_ms22.Evaluate(frequencyValue);
                    angle = InterPolationLoaded_as22.Evaluate(frequencyValue);
                    angle = phaseWrap(angle);
                    S22 = new DoubleComplex(magnitude * NMathFunctions.Cos(angle), magnitude * NMathFunctions.Sin(angle));
                }
            }
            else
            {
                if (IsFixedDUTSParameter)
                {
                    S11 = new DoubleComplex(LogToLinearConversionDivider20(S11UserParameter));
                    // For a frequency-converting DUT the reverse term is forced to zero. Only S11,
                    // S21 and S22 come from the user values.
                    S12 = 0.0; // No reverse gain factor.
                    S21 = new DoubleComplex(LogToLinearConversionDivider20(S21UserParameter));
                    S22 = new DoubleComplex(LogToLinearConversionDivider20(S22UserParameter));
                }
                else
                {
                    S11 = 0.0;
                    S12 = 0.0;
                    // In this mode the gain spline value is taken directly as a real S21
                    // magnitude, with no dB conversion. The other three terms are zero.
                    S21 = new DoubleComplex(InterPolationLoadedGainConversion_Gain.Evaluate(frequencyValue));
                    S22 = 0.0;
                }
            }

            // The return value is the linear power gain |S21|². Example: 10 dB entered gives |S21|
            // = 3.162, which returns 10.
            return NMathFunctions.Pow(NMathFunctions.Abs(S21), PERFECT_SQUARE);
        }

        /// <summary>
        /// Wraps a phase (assumes phase is already constrained to 4 pi radians (-TWO_PI, TWO_PI))
        /// </summary>
        /// <param name="phase">the input phase</param>
        /// <returns>the wrapped phase</returns>
        private double phaseWrap(double phase)
        {
            // wrap angle to +-180 deg
            if (phase > Math.PI)
            {
                phase -= Math.PI * 2;
            }
            else if (phase < -Math.PI)
            {
                phase += Math.PI * 2;
            }
            return phase;
        }

        /// <summary>
        /// Sweeps the _ calculate base line gain.
        /// </summary>
        /// <param name="frequencyValue">The frequency value.</param>
        /// <param name="dUTGain21">The d UT gain21.</param>
        /// <param name="S11">The S11.</param>
        /// <param name="S12">The S12.</param>
        /// <param name="S21">The S21.</param>
        /// <param name="S22">The S22.</param>
        /// <returns></returns>
        public double SweepGain_CalculateBaseLineGain(double frequencyValue, double dUTGain21, ref DoubleComplex S11, ref DoubleComplex S12, ref DoubleComplex S21, ref DoubleComplex S22)
        {
            if (IsNonFrequnecyConverting)
            {
                if (IsFixedDUTSParameter)
                {
                    S11 = new DoubleComplex(LogToLinearConversionDivider20(S11UserParameter));
                    S12 = new DoubleComplex(LogToLinearConversionDivider20(S12UserParameter));
                    S22 = new DoubleComplex(LogToLinearConversionDivider20(S22UserParameter));
                }
                else
                {
                    // Unlike CalculateBaseLineGain, these angles are not wrapped before Cos and
                    // Sin. The result does not change, because both functions have a period of 2π.
                    S11 = new DoubleComplex(InterPolationLoaded_ms11.Evaluate(frequencyValue) * NMathFunctions.Cos(InterPolationLoaded_as11.Evaluate(frequencyValue)),
                        InterPolationLoaded_ms11.Evaluate(frequencyValue) * NMathFunctions.Sin(InterPolationLoaded_as11.Evaluate(frequencyValue)));

                    S12 = new DoubleComplex(InterPolationLoaded_ms12.Evaluate(frequencyValue) * NMathFunctions.Cos(InterPolationLoaded_as12.Evaluate(frequencyValue)),
                        InterPolationLoaded_ms12.Evaluate(frequencyValue) * NMathFunctions.Sin(InterPolationLoaded_as12.Evaluate(frequencyValue)));

                    S22 = new DoubleComplex(InterPolationLoaded_ms22.Evaluate(frequencyValue) * NMathFunctions.Cos(InterPolationLoaded_as22.Evaluate(frequencyValue)),
                        InterPolationLoaded_ms22.Evaluate(frequencyValue) * NMathFunctions.Sin(InterPolationLoaded_as22.Evaluate(frequencyValue)));
                }
            }
            else
            {
                if (IsFixedDUTSParameter)
                {
                    S11 = new DoubleComplex(LogToLinearConversionDivider20(S11UserParameter));
                    S12 = 0.0; // No reverse gain factor.
                    S22 = new DoubleComplex(LogToLinearConversionDivider20(S22UserParameter));
                }
                else
                {
                    S11 = 0.0;
                    S12 = 0.0;
                    S22 = 0.0;
                }
            }

            // S21 is always set from the swept dB value, whatever the mode. Example: 20 dB gives
            // 10, so the method returns 100.
            S21 = LogToLinearConversionDivider20(dUTGain21);

            return NMathFunctions.Pow(NMathFunctions.Abs(S21), PERFECT_SQUARE);
        }

        /// <summary>
        /// Calculates the noise floor.
        /// </summary>
        /// <param name="frequencyValue">The frequency value.</param>
        /// <returns>The noise floor.</returns>
        private double CalculateNoiseFloor(double frequencyValue)
        {
            double temp = 0;
            if (frequencyValue >= FREQUENCY_LOWERRANGE_HZ && frequencyValue <= FREQUENCY_UPPERRANGE_HZ)
            {
                temp = 1e-13;
            }
            else if (frequencyValue < FREQUENCY_LOWERRANGE_HZ)
            {
                // Below 2 MHz the floor rises with the square of the frequency ratio. Example: at
                // 1 MHz it is 1e-13·4 = 4e-13. A frequency of 0 gives infinity, and a negative
                // frequency falls into this branch.
                temp = 1e-13 * NMathFunctions.Pow((FREQUENCY_LOWERRANGE_HZ / frequencyValue), PERFECT_SQUARE);
            }
            else if (frequencyValue > FREQUENCY_UPPERRANGE_HZ)
            {
                // Above 65 GHz the floor is a fixed 1e-12, ten times the in-band value. The floor
                // is not continuous at either band edge.
                temp = 1e-12;
            }

            return temp; // Noise_floor.
        }

        /// <summary>
        /// Calculates the nominal componets.
        /// </summary>
        /// <param name="dutNF">The dut NF.</param>
        /// <param name="baselineLinearPowerGain">The baseline linear power gain.</param>
        /// <param name="noiseFloor">The noise floor.</param>
        /// <returns>The nominal componets.</returns>
        private double CalculateNominalComponents(double dutNF, double baselineLinearPowerGain, double noiseFloor, ref double nominalCalibrationNoisePower)
        {
            // The receiver noise figure in dB becomes a linear factor 10^(NF/10). The excess above
            // 1 times kTB is the receiver's own noise. Example: 3 dB gives about 1.995, so about
            // 0.995·kTB.
            double Noise_SysElectronics = ((NMathFunctions.Pow(LOG_BASE, RCVRNoiseFigure / EXPONENT_DIVIDER_10)) - 1) * BOLTZMANN_CONSTANT * Temperature * EffectiveBW / RCVRGain;
            // The calibration power is the thermal kTB plus the receiver excess plus the noise
            // floor, all scaled by EffectiveBW / RCVRGain. The result is returned through the ref
            // argument, and both sweeps pass it to the engine.
            nominalCalibrationNoisePower = BOLTZMANN_CONSTANT * Temperature * (EffectiveBW / RCVRGain) + Noise_SysElectronics + noiseFloor;
            // baselineLinearPowerGain·(dutNF − 1/G) equals G·dutNF − 1, so a gain of 0 does not
            // divide by zero algebraically. In floating point, however, 1/0 is infinity, and 0
            // times infinity gives NaN.
            double nominalComponents = nominalCalibrationNoisePower + BOLTZMANN_CONSTANT * Temperature * EffectiveBW * baselineLinearPowerGain * (dutNF - 1 / baselineLinearPowerGain) / RCVRGain;
            return nominalComponents;
        }

        /// <summary>
        /// Inits the calculate engine.
        /// </summary>
        private void InitCalculateEngine()
        {
            // Init calculate engine external param structure.
            {
                algoParametersObj.Temperature = Temperature; // Kelvin
                algoParametersObj.EffectiveBW = EffectiveBW; // Hz.
                algoParametersObj.TerminationMatch = TerminationMatch;
                algoParametersObj.RCVRMatch = RCVRMatch;
                algoParametersObj.ReceiverGain = RCVRGain; // Linear value.
                algoParametersObj.Receiver1dbCompression = RCVR1dBCompressionPoint; // N.
                algoParametersObj.NetIFBW = NetIFBW;
                algoParametersObj.NumberRMSSamplePoints = NumberRMSPoints;
                // The private field is read directly here, so the clamp to 10 applied in
                // GetUserParameter is included.
                algoParametersObj.NumberSweepBySweepAveraging = numberSweepSweepAveraging;
                algoParametersObj.PowerSensorAccuracy = PowerSensorAccuracy;
                algoParametersObj.SourceMatch = SourceMatch;
                algoParametersObj.ReceiverCalPowerLevel = RCVRCalPowerLevel; // W.
                algoParametersObj.PowerSensorMatch = PowerSensorMatch;
                algoParametersObj.DesiredUncertaintyValue = DesiredUncertaintyValue;

                //Monte Carlo
                algoParametersObj.ReceiverNoiseFigure = RCVRNoiseFigure;
            }
        }

        #endregion

        #region RaiseEventsMethods

        /// <summary>
        /// Raises the percentage complete event.
        /// </summary>
        /// <param name="percentageComplete">The percentage complete.</param>
        private void RaisePercentageCompleteEvent(int percentageComplete)
        {
            // The field is read once, so a handler removed during the sweep cannot leave a null
            // delegate being invoked.
            PercentageCompleteEventDelegate handler = PercentageCompleteEventDelegateObj;
            if (handler != null)
            {
                PercentageCompleteEventArgs e = new PercentageCompleteEventArgs(percentageComplete);
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises the error event.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private void RaiseErrorEvent(string errorMessage)
        {
            ErrorEventDelegate handler = ErrorEventDelegateObj;
            if (handler != null)
            {
                ErrorEventArgs e = new ErrorEventArgs(errorMessage);
                handler(this, e);
            }
        }

        #endregion

        #region get Methods

        /// <summary>
        /// Gets the sweep uncertainty frequency data.
        /// </summary>
        /// <returns></returns>
        public UncertaintyForFrequnecyStruct GetSweepUncertaintyFrequnecyData()
        {
            // The structure holds the live lists, which are cleared at the start of the next
            // sweep.
            return SweepUncertaintyFrequencyDataStruct;
        }

        /// <summary>
        /// Gets the sweep gain data.
        /// </summary>
        /// <returns></returns>
        public UncertaintyForGainStruct GetSweepGainData()
        {
            return SweepUncertaintyGainDataStruct;
        }

        /// <summary>
        /// Gets the sweep gain frequnecy data.
        /// </summary>
        /// <returns></returns>
        public GainForFrequnecyStruct GetSweepGainFrequnecyData()
        {
            return SweepGainFrequencyDataStruct;
        }

        #endregion

        #region Init Methods

        /// <summary>
        /// Clears the sweep frequnecy data variables.
        /// </summary>
        public void ClearSweepDataVaribles()
        {
            SweepUncertaintyFrequencyDataStruct.FrequencyDataList.Clear();
            SweepUncertaintyFrequencyDataStruct.UpperUncertaintyDataList.Clear();
            SweepUncertaintyFrequencyDataStruct.LowerUncertaintyDataList.Clear();
            SweepUncertaintyFrequencyDataStruct.NoiseFigureDataList.Clear();

            SweepUncertaintyGainDataStruct.GainDataList.Clear();
            SweepUncertaintyGainDataStruct.UpperUncertaintyDataList.Clear();
            SweepUncertaintyGainDataStruct.LowerUncertaintyDataList.Clear();
            SweepUncertaintyGainDataStruct.NoiseFigureDataList.Clear();

            SweepGainFrequencyDataStruct.FrequnecyDataList.Clear();
            SweepGainFrequencyDataStruct.GainDataList.Clear();
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Gets the user parameter.
        /// </summary>
        private void GetUserParameter()
        {
            // Get user inputs.
            // MEASUREMET SETTINGS USER PARAMETERS.
            this.NumberOfSamplePoints = ParameterGettersPointer.NumberOfSamplePoints;

            // MEASUREMENT PLOTTYPE.
            this.SelectedPlotType = ParameterGettersPointer.SelectedPlotType;

            // DUT PARAMETERS.
            this.S11UserParameter = ParameterGettersPointer.S11UserParameter;
            this.S12UserParameter = ParameterGettersPointer.S12UserParameter;
            this.S21UserParameter = ParameterGettersPointer.S21UserParameter;
            this.S22UserParameter = ParameterGettersPointer.S22UserParameter;
            this.InterPolationLoaded_ms11 = ParameterGettersPointer.InterPolationLoaded_ms11;
            this.InterPolationLoaded_ms12 = ParameterGettersPointer.InterPolationLoaded_ms12;
            this.InterPolationLoaded_ms21 = ParameterGettersPointer.InterPolationLoaded_ms21;
            this.InterPolationLoaded_ms22 = ParameterGettersPointer.InterPolationLoaded_ms22;
            this.InterPolationLoaded_as11 = ParameterGettersPointer.InterPolationLoaded_as11;
            this.InterPolationLoaded_as12 = ParameterGettersPointer.InterPolationLoaded_as12;
            this.InterPolationLoaded_as21 = ParameterGettersPointer.InterPolationLoaded_as21;
            this.InterPolationLoaded_as22 = ParameterGettersPointer.InterPolationLoaded_as22;

            // NF TYPES.
            this.IsFixedNF = ParameterGettersPointer.IsFixedNF;
            this.FixedDUTNFUserParameter = ParameterGettersPointer.FixedDUTNFUserParameter;
            this.InterPolationLoadedNF = ParameterGettersPointer.InterPolationLoadedNF;

            // Gain TYPES.
            this.IsNonFrequnecyConverting = ParameterGettersPointer.IsNonFrequnecyConverting;
            this.IsFixedDUTSParameter = ParameterGettersPointer.IsFixedDUTSParameter;
            this.InterPolationLoadedGainConversion_Gain = ParameterGettersPointer.InterPolationLoadedGainConversion_Gain;

            // RECEIVER PARAMETERS.
            this.RCVRNoiseFigure = ParameterGettersPointer.RCVRNoiseFigure;
            this.Temperature = ParameterGettersPointer.Temperature;
            // This is stored as the inverse linear gain scaled by 1/10, not the plain linear gain.
            // Example: 20 dB gives 10^(-1-2) = 1e-3. CalculateNominalComponents divides by this
            // value, and the engine receives the same value.
            this.RCVRGain = LogToLinearInverseConversion(ParameterGettersPointer.RCVRGain);
            this.TerminationMatch = LogToLinearConversionDivider20(ParameterGettersPointer.TerminationMatch);
            this.RCVRMatch = LogToLinearConversionDivider20(ParameterGettersPointer.RCVRMatch);
            // The compression point and the cal power level are converted with the power divisor
            // 10. With a dBm entry the result is in mW, while the engine comments mark W and N.
            this.RCVR1dBCompressionPoint = LogToLinearConversionDivider10(ParameterGettersPointer.RCVR1dBCompressionPoint);

            // Correct user paramater.
            this.NetIFBW = ParameterGettersPointer.NetIFBW / ParameterGettersPointer.NumberPointByPointAveraging;
            if (this.NetIFBW < NetIFBWLowerLimit)
            {
                this.NetIFBW = NetIFBWLowerLimit;
            }

            // Calculate effectiveBW.
            DoubleVector x = new DoubleVector(new double[]
                {
                    1, 3, 10, 30, 100, 300, 1e3, 3e3, 10e3, 30e3, 100e3, 300e3, 1e6
                });

            DoubleVector y = new DoubleVector(new double[]
                {
                    468, 1400, 4680, 14e3, 46.8e3, 140e3, 468e3, 1680e3, 7400e3, 24.1e6, 74.5e6, 207e6, 440e6
                });

            // This is a piecewise-linear table from net IF bandwidth to effective bandwidth.
            // Example: NetIFBW 20 falls between (10, 4680) and (30, 14e3), giving 9340. Because
            // NetIFBW is floored at 10, the table part below 10 is never reached.
            LinearSpline lsplineEffectiveBW = new LinearSpline(x, y);
            EffectiveBW = lsplineEffectiveBW.Evaluate(NetIFBW);

            this.NumberRMSPoints = ParameterGettersPointer.NumberRMSPoints;
            // The RMS point count and the sweep-by-sweep averaging count are only capped from
            // above, at 10000 and 10. Zero or negative counts pass through unchanged.
            if (this.NumberRMSPoints > NumberRMSPointsUpperLimit)
            {
                this.NumberRMSPoints = NumberRMSPointsUpperLimit;
            }

            this.NumberSweepSweepAveraging = ParameterGettersPointer.NumberSweepSweepAveraging;
            if (this.numberSweepSweepAveraging > SweepBySweepAveragingUpperLimit)
            {
                this.numberSweepSweepAveraging = SweepBySweepAveragingUpperLimit;
            }

            // POWER SENSOR PARAMETERS.
            this.PowerSensorAccuracy = ParameterGettersPointer.PowerSensorAccuracy;
            this.SourceMatch = LogToLinearConversionDivider20(ParameterGettersPointer.SourceMatch);
            this.RCVRCalPowerLevel = LogToLinearConversionDivider10(ParameterGettersPointer.RCVRCalPowerLevel);
            this.PowerSensorMatch = LogToLinearConversionDivider20(ParameterGettersPointer.PowerSensorMatch);

            // DESIRED UNCERTAINTY PARAMETER.
            this.DesiredUncertaintyValue = ParameterGettersPointer.DesiredUncertaintyValue;


            // Create frequnecy sweep list.
            double startFrequency = ParameterGettersPointer.StartFrequency;
            double stopFrequncey = ParameterGettersPointer.StopFrequency;
            SweepFrequnecyList = new List<double>();
            DUTGain21List = new List<double>();

            for (int i = 0; i < NumberOfSamplePoints; i++)
            {
                // Points are spaced evenly from start to stop inclusive, so N points make N-1
                // intervals. Example: 1e9 to 2e9 Hz with 5 points gives steps of 0.25e9 Hz. With
                // NumberOfSamplePoints equal to 1 the divisor is zero and the point is NaN.
                SweepFrequnecyList.Add(startFrequency + i * (stopFrequncey - startFrequency) / (NumberOfSamplePoints - 1));
                //Generate list of dB values for gain sweep from 0dB to +40dB
                DUTGain21List.Add(i * 40.0 / (NumberOfSamplePoints - 1));
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Convert the Logarithmic value (Noise Figure) to a Linear value (divider 10)
        /// </summary>
        /// <param name="logValue">The LOG value.</param>
        /// <returns>The linear value.</returns>
        public static double LogToLinearConversionDivider10(double logValue)
        {
            // dB to a power ratio: 10 dB gives 10.
            return NMathFunctions.Pow(LOG_BASE, logValue / EXPONENT_DIVIDER_10);
        }

        /// <summary>
        /// Convert the Logarithmic value (Gain/S-Parameters) to a Linear value (divider 20).
        /// </summary>
        /// <param name="logValue">The LOG value.</param>
        /// <returns>The linear value.</returns>
        public static double LogToLinearConversionDivider20(double logValue)
        {
            // dB to a voltage ratio: 20 dB gives 10.
            return NMathFunctions.Pow(LOG_BASE, logValue / EXPONENT_DIVIDER_20);
        }

        /// <summary>
        /// Converts a Logarithmic value (RCVR Gain) to a Liner inverse value.
        /// </summary>
        /// <param name="logValue">The LOG value.</param>
        /// <returns>The linear value.</returns>
        public static double LogToLinearInverseConversion(double logValue)
        {
            // The extra -1 in the exponent divides the linear ratio by 10. Example: 0 dB gives 0.1
            // instead of 1.
            return NMathFunctions.Pow(LOG_BASE, -1 - (logValue / EXPONENT_DIVIDER_10));
        }

        #endregion

        #region Variable get/set.

        // Public properies.
        /// <summary>
        /// Gets or sets the number of sample points.
        /// </summary>
        /// <value>The number of sample points.</value>
        public int NumberOfSamplePoints
        {
            get { return numberOfSamplePoints; }
            set { this.numberOfSamplePoints = value; }
        }
        
        /// <summary>
        /// Gets or sets the sweep frequnecy list.
        /// </summary>
        /// <value>The sweep frequnecy list.</value>
        public List<double> SweepFrequnecyList
        {
            get { return sweepFrequnecyList; }
            set { this.sweepFrequnecyList = value; }
        }

        /// <summary>
        /// Gets or sets the type of the selected plot.
        /// </summary>
        /// <value>The type of the selected plot.</value>
        public Parameters.PlotType SelectedPlotType
        {
            get { return selectedPlotType; }
            set { this.selectedPlotType = value; }
        }
       
        /// <summary>
        /// Gets or sets the S11 user parameter.
        /// </summary>
        /// <value>The S11 user parameter.</value>
        public double S11UserParameter
        {
            get { return s11UserParameter; }
            set { this.s11UserParameter = value; }
        }
      
        /// <summary>
        /// Gets or sets the S12 user parameter.
        /// </summary>
        /// <value>The S12 user parameter.</value>
        public double S12UserParameter
        {
            get { return s12UserParameter; }
            set { this.s12UserParameter = value; }
        }
       
        /// <summary>
        /// Gets or sets the S21 user parameter.
        /// </summary>
        /// <value>The S21 user parameter.</value>
        public double S21UserParameter
        {
            get { return s21UserParameter; }
            set { this.s21UserParameter = value; }
        }
       
        /// <summary>
        /// Gets or sets the S22 user parameter.
        /// </summary>
        /// <value>The S22 user parameter.</value>
        public double S22UserParameter
        {
            get { return s22UserParameter; }
            set { this.s22UserParameter = value; }
        }
       
        /// <summary>
        /// Gets or sets the Magnitude S11 interpolation.
        /// </summary>
        /// <value>The Magnitude S11 interpolation.</value>
        public LinearSpline InterPolationLoaded_ms11
        {
            get { return interPolationLoaded_ms11; }
            set { this.interPolationLoaded_ms11 = value; }
        }
       
        /// <summary>
        /// Gets or sets the Magnitude S12 interpolation.
        /// </summary>
        /// <value>The Magnitude S12 interpolation.</value>
        public LinearSpline InterPolationLoaded_ms12
        {
            get { return interPolationLoaded_ms12; }
            set { this.interPolationLoaded_ms12 = value; }
        }
      
        /// <summary>
        /// Gets or sets the Magnitude S21 interpolation.
        /// </summary>
        /// <value>The Magnitude S21 interpolation.</value>
        public LinearSpline InterPolationLoaded_ms21
        {
            get { return interPolationLoaded_ms21; }
            set { this.interPolationLoaded_ms21 = value; }
        }
        
        /// <summary>
        /// Gets or sets the Magnitude S22 interpolation.
        /// </summary>
        /// <value>The Magnitude S22 interpolation.</value>
        public LinearSpline InterPolationLoaded_ms22
        {
            get { return interPolationLoaded_ms22; }
            set { this.interPolationLoaded_ms22 = value; }
        }
       
        /// <summary>
        /// Gets or sets the Angle S11 interpolation.
        /// </summary>
        /// <value>The Angle S11 interpolation.</value>
        public LinearSpline InterPolationLoaded_as11
        {
            get { return interPolationLoaded_as11; }
            set { this.interPolationLoaded_as11 = value; }
        }
        
        /// <summary>
        /// Gets or sets the Angle S12 interpolation.
        /// </summary>
        /// <value>The Angle S12 interpolation.</value>
        public LinearSpline InterPolationLoaded_as12
        {
            get { return interPolationLoaded_as12; }
            set { this.interPolationLoaded_as12 = value; }
        }
        
        /// <summary>
        /// Gets or sets the Angle S21 interpolation.
        /// </summary>
        /// <value>The Angle S21 interpolation.</value>
        public LinearSpline InterPolationLoaded_as21
        {
            get { return interPolationLoaded_as21; }
            set { this.interPolationLoaded_as21 = value; }
        }
        
        /// <summary>
        /// Gets or sets the Angle S22 interpolation.
        /// </summary>
        /// <value>The Angle S22 interpolation.</value>
        public LinearSpline InterPolationLoaded_as22
        {
            get { return interPolationLoaded_as22; }
            set { this.interPolationLoaded_as22 = value; }
        }
      
        /// <summary>
        /// Gets or sets a value indicating whether this instance is fixed DUT noise figure.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fixed DUT noise figure; otherwise, <c>false</c>.
        /// </value>
        public bool IsFixedNF
        {
            get { return isFixedNF; }
            set { this.isFixedNF = value; }
        }
       
        /// <summary>
        /// Gets or sets the fixed DUT NF user parameter.
        /// </summary>
        /// <value>The fixed DUT NF user parameter.</value>
        public double FixedDUTNFUserParameter
        {
            get { return fixedDUTNFUserParameter; }
            set { this.fixedDUTNFUserParameter = value; }
        }
        
        /// <summary>
        /// Gets or sets the interpolation loaded NF.
        /// </summary>
        /// <value>The interpolation loaded NF.</value>
        public LinearSpline InterPolationLoadedNF
        {
            get { return interPolationLoadedNF; }
            set { this.interPolationLoadedNF = value; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is non frequnecy converting.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is non frequnecy converting; otherwise, <c>false</c>.
        /// </value>
        public bool IsNonFrequnecyConverting
        {
            get { return isNonFrequnecyConverting; }
            set { this.isNonFrequnecyConverting = value; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is fixed DUT S parameter.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fixed DUT S parameter; otherwise, <c>false</c>.
        /// </value>
        public bool IsFixedDUTSParameter
        {
            get { return isFixedDUTSParameter; }
            set { this.isFixedDUTSParameter = value; }
        }
        
        /// <summary>
        /// Gets or sets the interpolation loaded gain conversion_ gain.
        /// </summary>
        /// <value>The interpolation loaded gain conversion_ gain.</value>
        public LinearSpline InterPolationLoadedGainConversion_Gain
        {
            get { return interPolationLoadedGainConversion_Gain; }
            set { this.interPolationLoadedGainConversion_Gain = value; }
        }
        
        /// <summary>
        /// Gets or sets the RCVR noise figure.
        /// </summary>
        /// <value>The RCVR noise figure.</value>
        public double RCVRNoiseFigure
        {
            get { return rCVRNoiseFigure; }
            set { this.rCVRNoiseFigure = value; }
        }
      
        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>The temperature.</value>
        public double Temperature
        {
            get { return temperature; }
            set { this.temperature = value; }
        }
        
        /// <summary>
        /// Gets or sets the effective BW.
        /// </summary>
        /// <value>The effective BW.</value>
        public double EffectiveBW
        {
            get { return effectiveBW; }
            set { this.effectiveBW = value; }
        }
        
        /// <summary>
        /// Gets or sets the RCVR gain.
        /// </summary>
        /// <value>The RCVR gain.</value>
        public double RCVRGain
        {
            get { return rCVRGain; }
            set { this.rCVRGain = value; }
        }
        
        /// <summary>
        /// Gets or sets the termination match.
        /// </summary>
        /// <value>The termination match.</value>
        public double TerminationMatch
        {
            get { return terminationMatch; }
            set { this.terminationMatch = value; }
        }
        
        /// <summary>
        /// Gets or sets the RCVR match.
        /// </summary>
        /// <value>The RCVR match.</value>
        public double RCVRMatch
        {
            get { return rCVRMatch; }
            set { this.rCVRMatch = value; }
        }
        
        /// <summary>
        /// Gets or sets the RCV r1 d B compression point.
        /// </summary>
        /// <value>The RCV r1 d B compression point.</value>
        public double RCVR1dBCompressionPoint
        {
            get { return rCVR1dBCompressionPoint; }
            set { this.rCVR1dBCompressionPoint = value; }
        }
      
        /// <summary>
        /// Gets or sets the net IFBW.
        /// </summary>
        /// <value>The net IFBW.</value>
        public double NetIFBW
        {
            get { return netIFBW; }
            set { this.netIFBW = value; }
        }
      
        /// <summary>
        /// Gets or sets the number RMS points.
        /// </summary>
        /// <value>The number RMS points.</value>
        public int NumberRMSPoints
        {
            get { return numberRMSPoints; }
            set { this.numberRMSPoints = value; }
        }
      
        /// <summary>
        /// Gets or sets the number sweep sweep averaging.
        /// </summary>
        /// <value>The number sweep sweep averaging.</value>
        public int NumberSweepSweepAveraging
        {
            get { return numberSweepSweepAveraging; }
            set { this.numberSweepSweepAveraging = value; }
        }
        
        /// <summary>
        /// Gets or sets the power sensor accuracy.
        /// </summary>
        /// <value>The power sensor accuracy.</value>
        public double PowerSensorAccuracy
        {
            get { return powerSensorAccuracy; }
            set { this.powerSensorAccuracy = value; }
        }
      
        /// <summary>
        /// Gets or sets the source match.
        /// </summary>
        /// <value>The source match.</value>
        public double SourceMatch
        {
            get { return sourceMatch; }
            set { this.sourceMatch = value; }
        }
       
        /// <summary>
        /// Gets or sets the RCVR cal power level.
        /// </summary>
        /// <value>The RCVR cal power level.</value>
        public double RCVRCalPowerLevel
        {
            get { return rCVRCalPowerLevel; }
            set { this.rCVRCalPowerLevel = value; }
        }
      
        /// <summary>
        /// Gets or sets the power sensor match.
        /// </summary>
        /// <value>The power sensor match.</value>
        public double PowerSensorMatch
        {
            get { return powerSensorMatch; }
            set { this.powerSensorMatch = value; }
        }
      
        /// <summary>
        /// Gets or sets the desired uncertainty value.
        /// </summary>
        /// <value>The desired uncertainty value.</value>
        public double DesiredUncertaintyValue
        {
            get { return desiredUncertaintyValue; }
            set { this.desiredUncertaintyValue = value; }
        }
       
        /// <summary>
        /// Gets or sets the DUT gain21 list.
        /// </summary>
        /// <value>The DUT gain21 list.</value>
        public List<double> DUTGain21List
        {
            get { return dUTGain21List; }
            set { this.dUTGain21List = value; }
        }

        #endregion
    }
}
