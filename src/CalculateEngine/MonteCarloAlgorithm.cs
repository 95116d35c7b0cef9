/*
 * Estimates the uncertainty of a noise-figure measurement by Monte Carlo simulation. Each trial
 * draws fresh random phases and computes four perturbed quantities: DUT gain, receiver-calibration
 * power, calibration power and DUT power. It combines them into one noise-figure sample, which is
 * appended to the shared FinalNoiseFigureError list. CalculateUncertainty fills that list once and
 * turns its standard deviation into upper and lower bounds in dB. CalculateGain repeatedly halves
 * ReceiverGain and refills the list until the resulting uncertainty is at or below the desired
 * value. Both public entry points clear the list first, and StandardDeviation must run only after
 * the list has been filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CenterSpace.NMath.Core;
using SweepController;
using Library.Units;

namespace CalculateEngine
{
    /// <summary>
    /// This calculate engine implements the MonteCarlo Algorithm
    /// </summary>
    public class MonteCarloAlgorithm : ICalculateEngine
    {
        #region Constants
        /// <summary>
        /// Multiplied by Temperature and EffectiveBW to form the reference noise power k·T·B, which
        /// scales receiver noise in CalculateGain and normalizes the result in
        /// CalculateFinalNFError.
        /// </summary>
        private const double k = 1.3807E-23;

        /// <summary>
        /// Used as the exponent 2 in Pow calls that square magnitudes and deviations.
        /// </summary>
        private const double PERFECT_SQUARE = 2.0;

        /// <summary>
        /// Divisor for dB-to-linear conversion: 10^(x/10).
        /// </summary>
        private const int EXPONENT_DIVIDER_10 = 10;

        private const int EXPONENT_DIVIDER_20 = 20;

        /// <summary>
        /// Base of the dB-to-linear power conversions.
        /// </summary>
        private const int LOG_BASE = 10;

        /// <summary>
        /// Magnitude of the small random terms in the M3 and M7 matrices of CalculateGainWithError,
        /// whose through entries become 1 ± 0.001.
        /// </summary>
        private const double CALKIT_REPEATABILITY = 0.001;

        /// <summary>
        /// Magnitude of the first entry in both the M1 and M9 matrices.
        /// </summary>
        private const double CALKIT_DIRECTIVITY = 0.01;

        /// <summary>
        /// Magnitude of M9[1,1].
        /// </summary>
        private const double CALKIT_SOURCEMATCH = 0.01;

        /// <summary>
        /// Magnitude of M1[0,1] and M9[1,0]. Because M9[1,0] is a divisor when M9 is converted, it
        /// must stay nonzero.
        /// </summary>
        private const double CALKIT_REFLECTIONTRACKING = 1.0003;

        /// <summary>
        /// Magnitude of M1[1,1].
        /// </summary>
        private const double CALKIT_LOADMATCH = 0.01;

        private const double CALKIT_TRANSMISSIONTRACKING = 1.0003;

        private const double CALKIT_NOISEFLOORADDER = 0.00001;

        private const double FREQUENCY_LOWERRANGE_HZ = 2 * 1e-3;

        /// <summary>
        /// Serves three roles: the upper threshold on the receiver-to-baseline gain ratio in the
        /// compression branches, the divisor inside the square-root scaling, and a small offset
        /// added to the reciprocal gain in CalculateGainWithError.
        /// </summary>
        private const double instrumentScaleVersionValue = 0.00001;

        /// <summary>
        /// Multiplied by Receiver1dbCompression to give the lower threshold of the
        /// constant-compression branch and the coefficient in its exponential branch.
        /// </summary>
        private const double scallingFactorForReceiverCompressionValue = 0.000000001;

        /// <summary>
        /// Cap applied to the compression magnitude before it is turned into a phasor factor, so an
        /// exponential overflow cannot pass through.
        /// </summary>
        private const double linearityDTermMaxLimit = 1e40;

        /// <summary>
        /// Base compression error magnitude, used unscaled in the middle branch of both compression
        /// calculations.
        /// </summary>
        private const double compressionConstantValue = 0.003;

        /// <summary>
        /// Floor for the jitter-broadening ratio, and also its coefficient in the broadening
        /// factor.
        /// </summary>
        private const double instrumentMinimumJitterLevelValue = 0.05;

        /// <summary>
        /// Constant offset inside the jitter-broadening factor, present even when the ratio sits at
        /// its floor.
        /// </summary>
        private const double InstrumentMinimumJitterValue = 0.015;

        /// <summary>
        /// Half factor applied to the additive jitter term in CalculateCalWithError; the DUT
        /// version uses a literal 0.5 to the same effect.
        /// </summary>
        private const double peakToPeakToPeakConversionValue = 0.5;

        #endregion

        #region Private Variables
        /// <summary>
        /// Single generator shared by every draw. Each trial consumes 27 values in a fixed order
        /// (10 for gain, 7 for receiver calibration, 5 for calibration, 5 for DUT), so reordering
        /// calls changes which value feeds which error term.
        /// </summary>
        private RandGenUniform rand = new RandGenUniform();

        /// <summary>
        /// Number of trials per CalculateUncertainty run; each step of CalculateGain uses twice
        /// this, 10000 at the default.
        /// </summary>
        public int MCIterationCount = 5000;

        /// <summary>
        /// Sample buffer shared by both entry points and by StandardDeviation; it is cleared before
        /// each fill, so it only ever holds the latest run.
        /// </summary>
        private List<double> FinalNoiseFigureError = new List<double>();
        #endregion

        /// <summary>
        /// Returns ReceiverGain multiplied by four magnitudes, each of the form |1 + a·e^{jθ}| with
        /// its own random θ. For example, PowerSensorAccuracy = 0.1 gives a = 10^0.01 − 1 ≈ 0.0233,
        /// so that factor varies between about 0.977 and 1.023.
        /// </summary>
        private double CalculateRCVRCalWithError(double noiseFloor, AlgorithmParameters algoParameterObj)
        {
            // Fixed coefficient applied to receiverLinearityError when the linearity factor is
            // built.
            double receiver1compressionvalue = 6.609;
            
            // Get a random phase for each of the mismatch in the range [0,2PI]
            double RndPhaseofPowerSensorMatch = rand.NextDouble();
            // cos + j·sin of 2π·u is a unit phasor, so only the parameter it multiplies sets the
            // size of the perturbation; the same pattern repeats for every draw below.
            DoubleComplex cPowerSensorPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofPowerSensorMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofPowerSensorMatch));

            double RndPhaseofSourceMatch = rand.NextDouble();
            DoubleComplex cSourceMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofSourceMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofSourceMatch));

            double RndPhaseofRCVRMatch = rand.NextDouble();
            DoubleComplex cRCVRMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch));

            double RndPhaseofRCVRSourceMatch = rand.NextDouble();
            DoubleComplex cRCVRSourceMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRSourceMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRSourceMatch));

            double RndPhaseofRCVRLinearity = rand.NextDouble();
            DoubleComplex cRCVRLinearityPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity));

            double RndPhaseofPowerSensorAccuracy = rand.NextDouble();
            DoubleComplex cPowerSensorAccuracyPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofPowerSensorAccuracy), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofPowerSensorAccuracy));

            double RndPhaseofRCVRForJitter = rand.NextDouble();
            DoubleComplex cRCVRJitterAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRForJitter), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRForJitter));

            // Converts the accuracy from dB to a linear excess over 1, the radius of the random
            // perturbation.
            double apowersensoraccuracy = NMathFunctions.Pow(LOG_BASE, (algoParameterObj.PowerSensorAccuracy / EXPONENT_DIVIDER_10)) - 1.0;
            double RCVRCompressionValue = NMathFunctions.Abs(1 + cPowerSensorAccuracyPhaseAngle * apowersensoraccuracy);

            // Two reflections with independent phases; the factor ranges from 1 −
            // |PowerSensorMatch·SourceMatch| to 1 + |PowerSensorMatch·SourceMatch|.
            double PowerSensorReflectionGammaSourceMatchValue = NMathFunctions.Abs(1 + algoParameterObj.PowerSensorMatch * cPowerSensorPhaseAngle * algoParameterObj.SourceMatch * cSourceMatchPhaseAngle);
            double PowerSensorDirectivityValue = RCVRCompressionValue * PowerSensorReflectionGammaSourceMatchValue;

            double RCVRReflectionGammaSourceMatchValue = NMathFunctions.Abs(1 + algoParameterObj.RCVRMatch * cRCVRMatchPhaseAngle * algoParameterObj.SourceMatch * cRCVRSourceMatchPhaseAngle);

            // Grows exponentially with the ratio of calibration power to the 1 dB compression
            // point; a ratio of 0 gives 0 and a factor of exactly 1.
            double receiverLinearityError = NMathFunctions.Exp(algoParameterObj.ReceiverCalPowerLevel / algoParameterObj.Receiver1dbCompression) - 1.0;
            double receiverLinearityValue = NMathFunctions.Abs(1 + cRCVRLinearityPhaseAngle * receiver1compressionvalue * receiverLinearityError);
            double RCVRDirectivityValue = RCVRReflectionGammaSourceMatchValue * receiverLinearityValue;

            // Equals (NetIFBW / NumberSweepBySweepAveraging) · (ReceiverGain /
            // ReceiverCalPowerLevel). For example, 1000 / 10 with a gain-to-power ratio of 0.01
            // gives 1.
            double RCVRJitterValue = (algoParameterObj.NetIFBW / algoParameterObj.NumberSweepBySweepAveraging) / (algoParameterObj.ReceiverCalPowerLevel / algoParameterObj.ReceiverGain);

            // The jitter radius is scaled by the noise floor, so a zero noise floor removes this
            // error term.
            double RCVRJitterNFError = NMathFunctions.Abs(1 + cRCVRJitterAngle * noiseFloor * RCVRJitterValue);

            double receiveCalNoisePower = algoParameterObj.ReceiverGain * PowerSensorDirectivityValue * RCVRDirectivityValue * RCVRJitterNFError;

            return receiveCalNoisePower;
        }

        /// <summary>
        /// Models the measured DUT noise power as nominalNoisePower scaled by a random mismatch
        /// ratio, a compression factor and a jitter-broadening factor, plus an additive jitter
        /// phasor; the magnitude of the sum is returned.
        /// </summary>
        private double CalculateDUTWithError(DoubleComplex S11, DoubleComplex S12,
                                            DoubleComplex S21, DoubleComplex S22,
                                            double NoiseFloor, double nominalNoisePower,
                                            double baseLinePowerGain,
                                            AlgorithmParameters algoParameterObj)
        {
            // Get a random phase for each of the mismatch in the range [0,2PI]
            double RndPhaseofRCVRMatch = rand.NextDouble();
            DoubleComplex cRCVRMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch));

            double RndPhaseofTermMatch = rand.NextDouble();
            DoubleComplex cTerminationMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofTermMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofTermMatch));

            double RndPhaseofRCVRLinearity = rand.NextDouble();
            DoubleComplex cRCVRLinearityPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity));

            double RndPhaseofRCVRJitterBroadening = rand.NextDouble();
            DoubleComplex cRCVRJitterBroadeningPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRJitterBroadening), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRJitterBroadening));

            double RndPhaseofRCVRJitter = rand.NextDouble();
            DoubleComplex cRCVRJitterPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRJitter), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRJitter));

            // Reflection looking into port 1 when port 2 is terminated by the rotated receiver
            // match: S11 + S21·S12·Γ/(1 − S22·Γ).
            DoubleComplex Tuner = S11 + (S21 * S12 * algoParameterObj.RCVRMatch * cRCVRMatchPhaseAngle) / (1.0 - S22 * algoParameterObj.RCVRMatch * cRCVRMatchPhaseAngle);

            // Numerator (1 − |TerminationMatch|²)(1 − |RCVRMatch|²). It uses magnitudes only, so
            // it carries no random phase.
            double DUTMismatchValue = (1 - NMathFunctions.Pow(NMathFunctions.Abs(algoParameterObj.TerminationMatch), PERFECT_SQUARE))
                                        * (1 - NMathFunctions.Pow(NMathFunctions.Abs(algoParameterObj.RCVRMatch), PERFECT_SQUARE));
            // Uses the same receiver-match phasor as Tuner, so both terms move together within one
            // trial.
            double MismatchAdjustValue = NMathFunctions.Pow(NMathFunctions.Abs(1 - Tuner * algoParameterObj.TerminationMatch * cTerminationMatchPhaseAngle), PERFECT_SQUARE)
                                        * NMathFunctions.Pow(NMathFunctions.Abs(1 - S22 * algoParameterObj.RCVRMatch * cRCVRMatchPhaseAngle), PERFECT_SQUARE);
            // With both matches zero the ratio is 1/1 = 1, meaning no mismatch error.
            double EOLP_EORMValue = DUTMismatchValue / MismatchAdjustValue;

            double ERROR_SCALECOMPRESSIONValue;
            // Branches on r = ReceiverGain / baseLinePowerGain. If 1e-9·P1dB ≤ r ≤ 1e-5, the value
            // is 0.003. If r > 1e-5, it is 0.003·√(r/1e-5); for r = 1e-3 that gives 0.03. If
            // P1dB/r exceeds 1e11 it is fixed, otherwise it grows exponentially.
            if (((algoParameterObj.ReceiverGain / baseLinePowerGain) <= instrumentScaleVersionValue) && (algoParameterObj.ReceiverGain / baseLinePowerGain) >= (scallingFactorForReceiverCompressionValue * algoParameterObj.Receiver1dbCompression))
            {
                ERROR_SCALECOMPRESSIONValue = compressionConstantValue;
            }
            else if ((algoParameterObj.ReceiverGain / baseLinePowerGain) > instrumentScaleVersionValue)
            {
                ERROR_SCALECOMPRESSIONValue = (NMathFunctions.Sqrt(algoParameterObj.ReceiverGain / (baseLinePowerGain * instrumentScaleVersionValue))) * compressionConstantValue;
            }
            else if ((algoParameterObj.Receiver1dbCompression / (algoParameterObj.ReceiverGain / baseLinePowerGain)) > 100000000000)
            {
                // 0.003·e^100 ≈ 8.1e40, which exceeds 1e40, so the clamp below always replaces
                // this value.
                ERROR_SCALECOMPRESSIONValue = compressionConstantValue * NMathFunctions.Exp(100);
            }
            else
            {
                ERROR_SCALECOMPRESSIONValue = compressionConstantValue * NMathFunctions.Exp(scallingFactorForReceiverCompressionValue * algoParameterObj.Receiver1dbCompression / (algoParameterObj.ReceiverGain / baseLinePowerGain));
            }

            if (ERROR_SCALECOMPRESSIONValue > linearityDTermMaxLimit)
            {
                ERROR_SCALECOMPRESSIONValue = linearityDTermMaxLimit;
            }

            // Converts the magnitude into the factor |1 + c·e^{jθ}|, which lies between |1 − c|
            // and 1 + c.
            ERROR_SCALECOMPRESSIONValue = NMathFunctions.Abs(1 + ERROR_SCALECOMPRESSIONValue * cRCVRLinearityPhaseAngle);

            // Ratio of IF bandwidth to total samples, raised to 0.05 when it falls below that.
            double JitterBroadeningOfDUTValue = (algoParameterObj.NetIFBW / (algoParameterObj.NumberRMSSamplePoints * algoParameterObj.NumberSweepBySweepAveraging));

            if (JitterBroadeningOfDUTValue < instrumentMinimumJitterLevelValue)
            {
                JitterBroadeningOfDUTValue = instrumentMinimumJitterLevelValue;
            }

            // At the floor, the radius is 0.015 + 0.05·0.05 = 0.0175, so the factor lies between
            // 0.9825 and 1.0175.
            double NF_ERROR_JITTERBROADENINGValue = NMathFunctions.Abs(1 + cRCVRJitterBroadeningPhaseAngle * (InstrumentMinimumJitterValue + instrumentMinimumJitterLevelValue * JitterBroadeningOfDUTValue));

            // Additive rather than multiplicative: it is combined as a rotated offset against the
            // scaled power inside the magnitude below.
            double xjitterdut = 0.5 * NoiseFloor * algoParameterObj.NetIFBW / algoParameterObj.NumberSweepBySweepAveraging;

            double DUTNF = NMathFunctions.Abs(nominalNoisePower * EOLP_EORMValue
                                                * ERROR_SCALECOMPRESSIONValue
                                                * NF_ERROR_JITTERBROADENINGValue
                                                + cRCVRJitterPhaseAngle * (xjitterdut));
            return DUTNF;
        }

        /// <summary>
        /// Builds five 2×2 matrices: error box, repeatability, the DUT S-matrix, repeatability,
        /// error box. Each is converted with T = (1/m10)·[[−det, m00], [−m11, 1]], and the results
        /// are chained. The squared magnitude of 1/T[1,1] plus a small offset is returned as the
        /// perturbed linear power gain. Every m10 is a divisor, so S21 must be nonzero.
        /// </summary>
        private double CalculateGainWithError(DoubleComplex S11, DoubleComplex S12, DoubleComplex S21, DoubleComplex S22)
        {
            double RndPhaseofDirectivity1 = rand.NextDouble();
            DoubleComplex cDutMatch = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDirectivity1), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDirectivity1));

            double RndPhaseofDUTSourceMatch = rand.NextDouble();
            DoubleComplex cDUTSourceMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDUTSourceMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDUTSourceMatch));

            double RndPhaseofDUTLoadMatch = rand.NextDouble();
            DoubleComplex cDUTLoadMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDUTLoadMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDUTLoadMatch));

            double RndCalKPhaseofDirectivity2 = rand.NextDouble();
            DoubleComplex CalKDirectivity2PhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndCalKPhaseofDirectivity2), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndCalKPhaseofDirectivity2));

            double RndCalKPhaseofReflectionTracking = rand.NextDouble();
            DoubleComplex CalKReflectionTrackingPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndCalKPhaseofReflectionTracking), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndCalKPhaseofReflectionTracking));

            double RndPhaseofCalKFullS1SCurve = rand.NextDouble();
            DoubleComplex CalKFullS1SCurvePhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofCalKFullS1SCurve), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofCalKFullS1SCurve));

            double RndPhaseofDUTInput = rand.NextDouble();
            DoubleComplex cDUTInputMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDUTInput), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDUTInput));

            double RndPhaseofDUTRandom = rand.NextDouble();
            DoubleComplex cDUTRandomPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDUTRandom), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDUTRandom));

            double RndPhaseofDUTOutput = rand.NextDouble();
            DoubleComplex cDUTOutputMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofDUTOutput), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofDUTOutput));

            double RndPhaseofCalKSourceMatch = rand.NextDouble();
            DoubleComplex CalKSourceMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofCalKSourceMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofCalKSourceMatch));

            // First error box; M1[1,0] = 1, so its conversion is division-free.
            DoubleComplexMatrix M1 = new DoubleComplexMatrix(2, 2);
            M1[0, 0] = CALKIT_DIRECTIVITY * cDutMatch;
            M1[0, 1] = CALKIT_REFLECTIONTRACKING * cDUTSourceMatchPhaseAngle;
            M1[1, 0] = 1;
            M1[1, 1] = CALKIT_LOADMATCH * cDUTLoadMatchPhaseAngle;

            // Same conversion is repeated for each matrix: det, m00, m11 and 1, each divided by
            // the [1,0] entry.
            DoubleComplex determinantM1 = NMathFunctions.Determinant(M1);
            DoubleComplexMatrix di1 = new DoubleComplexMatrix(2, 2);
            di1[0, 0] = -determinantM1 / M1[1, 0];
            di1[0, 1] = M1[0, 0] / M1[1, 0];
            di1[1, 0] = -M1[1, 1] / M1[1, 0];
            di1[1, 1] = 1 / M1[1, 0];

            DoubleComplexMatrix M3 = new DoubleComplexMatrix(2, 2);
            // Nearly an identity through path: diagonal entries of size 0.001 and off-diagonal
            // entries of 1 ± 0.001.
            M3[0, 0] = CALKIT_REPEATABILITY * CalKFullS1SCurvePhaseAngle;
            M3[0, 1] = 1 + CALKIT_REPEATABILITY * cDUTInputMatchPhaseAngle;
            M3[1, 0] = 1 + CALKIT_REPEATABILITY * cDUTInputMatchPhaseAngle;
            M3[1, 1] = CALKIT_REPEATABILITY * CalKFullS1SCurvePhaseAngle;

            DoubleComplex determinantM3 = NMathFunctions.Determinant(M3);
            DoubleComplexMatrix di2 = new DoubleComplexMatrix(2, 2);
            di2[0, 0] = -determinantM3 / M3[1, 0];
            di2[0, 1] = M3[0, 0] / M3[1, 0];
            di2[1, 0] = -M3[1, 1] / M3[1, 0];
            di2[1, 1] = 1 / M3[1, 0];

            // The DUT's own S-parameters; converting them is where S21 becomes a divisor.
            DoubleComplexMatrix M5 = new DoubleComplexMatrix(2, 2);
            M5[0, 0] = S11;
            M5[0, 1] = S12;
            M5[1, 0] = S21;
            M5[1, 1] = S22;

            DoubleComplex determinantM5 = NMathFunctions.Determinant(M5);
            DoubleComplexMatrix di3 = new DoubleComplexMatrix(2, 2);
            di3[0, 0] = -determinantM5 / M5[1, 0];
            di3[0, 1] = M5[0, 0] / M5[1, 0];
            di3[1, 0] = -M5[1, 1] / M5[1, 0];
            di3[1, 1] = 1 / M5[1, 0];

            DoubleComplexMatrix M7 = new DoubleComplexMatrix(2, 2);
            // Output-side repeatability, with its own independent phases separate from M3.
            M7[0, 0] = CALKIT_REPEATABILITY * cDUTRandomPhaseAngle;
            M7[0, 1] = 1 + CALKIT_REPEATABILITY * cDUTOutputMatchPhaseAngle;
            M7[1, 0] = 1 + CALKIT_REPEATABILITY * cDUTOutputMatchPhaseAngle;
            M7[1, 1] = CALKIT_REPEATABILITY * cDUTRandomPhaseAngle;

            DoubleComplex determinantM7 = NMathFunctions.Determinant(M7);
            DoubleComplexMatrix di4 = new DoubleComplexMatrix(2, 2);
            di4[0, 0] = -determinantM7 / M7[1, 0];
            di4[0, 1] = M7[0, 0] / M7[1, 0];
            di4[1, 0] = -M7[1, 1] / M7[1, 0];
            di4[1, 1] = 1 / M7[1, 0];

            // Second error box; its [1,0] entry is the reflection-tracking term, so it must stay
            // nonzero.
            DoubleComplexMatrix M9 = new DoubleComplexMatrix(2, 2);
            M9[0, 0] = CALKIT_DIRECTIVITY * CalKDirectivity2PhaseAngle;
            M9[0, 1] = 1;
            M9[1, 0] = CALKIT_REFLECTIONTRACKING * CalKReflectionTrackingPhaseAngle;
            M9[1, 1] = CALKIT_SOURCEMATCH * CalKSourceMatchPhaseAngle;

            DoubleComplex determinantM9 = NMathFunctions.Determinant(M9);
            DoubleComplexMatrix di5 = new DoubleComplexMatrix(2, 2);
            di5[0, 0] = -determinantM9 / M9[1, 0];
            di5[0, 1] = M9[0, 0] / M9[1, 0];
            di5[1, 0] = -M9[1, 1] / M9[1, 0];
            di5[1, 1] = 1 / M9[1, 0];

            // Matrix products do not commute, so the chain order di1·di2·di3·di4·di5 fixes where
            // each error sits relative to the DUT.
            DoubleComplexMatrix productValue = NMathFunctions.Product(di1, di2);
            DoubleComplexMatrix productValue2 = NMathFunctions.Product(productValue, di3);
            DoubleComplexMatrix productValue3 = NMathFunctions.Product(productValue2, di4);
            DoubleComplexMatrix productValue4 = NMathFunctions.Product(productValue3, di5);
            // In this conversion form, 1/T[1,1] of the chain gives the cascaded transmission; the
            // 1e-5 offset is added before squaring.
            DoubleComplex PUncorrectedDUTLinearPowerGain = 1 / productValue4[1, 1] + instrumentScaleVersionValue;

            // Squared magnitude turns the transmission into a power gain; for example, a cascaded
            // transmission near 10 gives about 100.
            return NMathFunctions.Pow(NMathFunctions.Abs(PUncorrectedDUTLinearPowerGain), PERFECT_SQUARE);
        }

        /// <summary>
        /// Mirrors CalculateDUTWithError for the calibration noise power. Mismatch here is a single
        /// |1 + ΓT·ΓR·e^{jθ}| factor, and compression depends on ReceiverGain alone rather than on
        /// its ratio to the baseline gain.
        /// </summary>
        private double CalculateCalWithError(double NoiseFloor, double nominalCalibrationNoisePower, AlgorithmParameters algoParameterObj)
        {
            // Get a random phase for each of the mismatch in the range [0,2PI]
            double RndPhaseofTermMatch = rand.NextDouble();
            DoubleComplex cTerminationMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofTermMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofTermMatch));

            double RndPhaseofRCVRMatch = rand.NextDouble();
            DoubleComplex cRCVRMatchPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRMatch));

            double RndPhaseofRCVRLinearity = rand.NextDouble();
            DoubleComplex cRCVRLinearityPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofRCVRLinearity));

            double RndPhaseofCalKRCVRBroadenedJitter = rand.NextDouble();
            DoubleComplex cCalKRCVRBroadenedJitterPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofCalKRCVRBroadenedJitter), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofCalKRCVRBroadenedJitter));

            double RndPhaseofCalKRCVRJitter = rand.NextDouble();
            DoubleComplex cCalKRCVRJitterPhaseAngle = new DoubleComplex(NMathFunctions.Cos(2 * NMathFunctions.Pi * RndPhaseofCalKRCVRJitter), NMathFunctions.Sin(2 * NMathFunctions.Pi * RndPhaseofCalKRCVRJitter));

            double CALERROR_MISMATCHValue = NMathFunctions.Abs(1 + algoParameterObj.TerminationMatch * cTerminationMatchPhaseAngle * algoParameterObj.RCVRMatch * cRCVRMatchPhaseAngle);
            double CALERROR_SCALECOMPRESSIONValue;
            // For example, ReceiverGain = 1e-3 takes the second branch: √(1e-3/1e-5)·0.003 =
            // 10·0.003 = 0.03.
            if (algoParameterObj.ReceiverGain <= instrumentScaleVersionValue && algoParameterObj.ReceiverGain >= (scallingFactorForReceiverCompressionValue * algoParameterObj.Receiver1dbCompression))
            {
                CALERROR_SCALECOMPRESSIONValue = compressionConstantValue;
            }
            else if (algoParameterObj.ReceiverGain > instrumentScaleVersionValue)
            {
                CALERROR_SCALECOMPRESSIONValue = (NMathFunctions.Sqrt(algoParameterObj.ReceiverGain / instrumentScaleVersionValue)) * compressionConstantValue;
            }
            else
            {
                // Reached when ReceiverGain < 1e-9·P1dB. A large exponent overflows to infinity,
                // which the clamp below replaces with 1e40 because infinity > 1e40.
                CALERROR_SCALECOMPRESSIONValue = compressionConstantValue * NMathFunctions.Exp(scallingFactorForReceiverCompressionValue * (algoParameterObj.Receiver1dbCompression / algoParameterObj.ReceiverGain));
            }

            if (CALERROR_SCALECOMPRESSIONValue > linearityDTermMaxLimit)
            {
                CALERROR_SCALECOMPRESSIONValue = linearityDTermMaxLimit;
            }

            CALERROR_SCALECOMPRESSIONValue = NMathFunctions.Abs(CALERROR_SCALECOMPRESSIONValue * cRCVRLinearityPhaseAngle + 1);

            // Same ratio and floor as the DUT path, recomputed here so the two draws stay
            // independent.
            double JitterBroadeningOfCalKValue = (algoParameterObj.NetIFBW / (algoParameterObj.NumberRMSSamplePoints * algoParameterObj.NumberSweepBySweepAveraging));

            if (JitterBroadeningOfCalKValue < instrumentMinimumJitterLevelValue)
            {
                JitterBroadeningOfCalKValue = instrumentMinimumJitterLevelValue;
            }

            double JITTER_BROADENINGCalKValue = NMathFunctions.Abs(1 + cCalKRCVRBroadenedJitterPhaseAngle * (InstrumentMinimumJitterValue + instrumentMinimumJitterLevelValue * JitterBroadeningOfCalKValue));

            // Same magnitude as the DUT path's additive jitter term,
            // 0.5·NoiseFloor·NetIFBW/averaging.
            double jittercalk = peakToPeakToPeakConversionValue * NoiseFloor * algoParameterObj.NetIFBW / algoParameterObj.NumberSweepBySweepAveraging;


            // Magnitude of the scaled calibration power plus the rotated jitter offset.
            double NFK = NMathFunctions.Abs(nominalCalibrationNoisePower
                                                * CALERROR_MISMATCHValue
                                                * CALERROR_SCALECOMPRESSIONValue
                                                * JITTER_BROADENINGCalKValue
                                                + cCalKRCVRJitterPhaseAngle * (jittercalk));

            return NFK;
        }

        /// <summary>
        /// Raised with a message when the gain search fails or a lower bound is clamped.
        /// </summary>
        public event ErrorEventDelegate ErrorEvent;

        /// <summary>
        /// Does nothing without subscribers; handlers run synchronously before the calling method
        /// continues.
        /// </summary>
        private void RaiseErrorEvent(string errorMessage)
        {
            if (ErrorEvent != null)
            {
                ErrorEventArgs args = new ErrorEventArgs(errorMessage);
                ErrorEvent(this, args);
            }
        }

        /// <summary>
        /// Runs MCIterationCount trials with the caller's nominal powers, then writes dB bounds of
        /// dUTNF ± 2σ/√3 into the two ref arguments.
        /// </summary>
        public void CalculateUncertainty(DoubleComplex S11, DoubleComplex S12,
                                        DoubleComplex S21, DoubleComplex S22,
                                        double noiseFloor, double dUTNF,
                                        double nominalNoisePower,
                                        double nominalCalibrationNoisePower,
                                        double baselineLinearPowerGain,
                                        AlgorithmParameters algoParameterObj,
                                        ref double upperUncertainty, ref double lowerUncertainty)
        {
            // Without this clear, samples from an earlier call, including those left by
            // CalculateGain, would be mixed into the standard deviation.
            FinalNoiseFigureError.Clear();
            for (int iLoop = 0; iLoop < MCIterationCount; iLoop++)
            {
                FinalNoiseFigureError.Add(CalculateFinalNFError(S11, S12, S21, S22,
                                                                noiseFloor, nominalNoisePower,
                                                                nominalCalibrationNoisePower,
                                                                baselineLinearPowerGain,
                                                                algoParameterObj));
            }

            // Reads the list just filled, so it must follow the loop.
            CalculateUpperLowerUncertainty(dUTNF, ref upperUncertainty, ref lowerUncertainty);
        }

        /// <summary>
        /// Searches for a receiver gain by halving ReceiverGain from 0.2 and simulating each
        /// candidate. It reports the uncertainty reached and 10·log10(0.1/gain) in dB through the
        /// refs, or 60 dB and an ErrorEvent if the target is never met.
        /// algoParameterObj.ReceiverGain keeps the last value tried.
        /// </summary>
        public void CalculateGain(DoubleComplex S11, DoubleComplex S12,
                                DoubleComplex S21, DoubleComplex S22,
                                double noiseFloor, double dUTNF,
                                double baseLinePowerGain,
                                AlgorithmParameters algoParameterObj,
                                ref double rCVRGain , ref double finalUncertainty)
        {
            int multiplier = 10;
            double midpointDefaultValue = 0.1;
            double maxGainValue = 1e6;
            double minGainValue = 1e-7;
            
            double rCVRGainValue = 0.2;
            // Starting at 10 forces at least one pass whenever DesiredUncertaintyValue is below
            // 10. If the target exceeds 10, no pass runs and the result is 0.1/0.2 = 0.5, about
            // −3.01 dB.
            double uncert = 10;

            double l_rCVRGain = rCVRGainValue;
            double l_uncert = uncert;

            // Gain after n halvings is 0.2/2^n. 0.2/2^20 ≈ 1.9e-7 still passes the 1e-7 test, and
            // 0.2/2^21 ≈ 9.5e-8 does not, so there are at most 21 passes, or 210000 trials at the
            // default count.
            while (l_uncert > algoParameterObj.DesiredUncertaintyValue && l_rCVRGain >= minGainValue)
            {
                l_rCVRGain = l_rCVRGain / 2;
                // Written before the trials because every perturbed calculation reads ReceiverGain
                // from this object.
                algoParameterObj.ReceiverGain = l_rCVRGain;

                // Converts the receiver noise figure from dB to a linear excess factor (F − 1),
                // then refers k·T·B of that excess to the receiver input by dividing by the gain.
                double rCVRCasCompressNF = (NMathFunctions.Pow(LOG_BASE, (algoParameterObj.ReceiverNoiseFigure / EXPONENT_DIVIDER_10)) - 1) * k * algoParameterObj.Temperature * algoParameterObj.EffectiveBW / algoParameterObj.ReceiverGain;
                // Nominal calibration power: thermal term plus receiver excess plus noise floor,
                // all divided through by the candidate gain.
                double rCVRCalNF = k * algoParameterObj.Temperature * (algoParameterObj.EffectiveBW / algoParameterObj.ReceiverGain) + rCVRCasCompressNF + noiseFloor;
                // Adds the DUT's contribution, k·T·B·G·(dUTNF − 1/G)/ReceiverGain, on top of the
                // calibration power.
                double rCVRDUTNF = rCVRCalNF+ k*algoParameterObj.Temperature*algoParameterObj.EffectiveBW*baseLinePowerGain* (dUTNF-1/baseLinePowerGain)/algoParameterObj.ReceiverGain ;

                FinalNoiseFigureError.Clear();
                
                for (int iLoop = 0; iLoop < MCIterationCount * 2; iLoop++)
                {
                    FinalNoiseFigureError.Add(CalculateFinalNFError(S11, S12, S21, S22,
                                                                    noiseFloor, rCVRDUTNF,
                                                                    rCVRCalNF,
                                                                    baseLinePowerGain,
                                                                    algoParameterObj));
                }

                // For example, dUTNF = 2 and σ = 0.1 give 2 + 0.2/1.732 ≈ 2.1155.
                double final = dUTNF + 2 * StandardDeviation(FinalNoiseFigureError) / NMathFunctions.Sqrt(3);
                // Equals 10·log10(final/dUTNF); in the example, 10·log10(1.0577) ≈ 0.244 dB.
                l_uncert = multiplier * NMathFunctions.Log10(final) - multiplier * NMathFunctions.Log10(dUTNF);
            }

            finalUncertainty = l_uncert;
            // The test is strict, so a search that ends with the uncertainty exactly equal to the
            // target takes the failure branch.
            if (l_uncert < algoParameterObj.DesiredUncertaintyValue)
            {
                rCVRGain = midpointDefaultValue / l_rCVRGain;
            }
            else
            {
                // 1e6 becomes 60 dB after the conversion below.
                rCVRGain = maxGainValue;
                RaiseErrorEvent("Could not meet uncertainty");
            }

            rCVRGain = multiplier * NMathFunctions.Log10(NMathFunctions.Abs(rCVRGain));
        }


        /// <summary>
        /// Produces one noise-figure sample: 1/G + Rc·(D − C)/(k·T·B·G), where G, Rc, C and D are
        /// the perturbed gain, receiver-calibration power, calibration power and DUT power. G must
        /// be nonzero.
        /// </summary>
        private double CalculateFinalNFError(DoubleComplex S11, DoubleComplex S12,
                                            DoubleComplex S21, DoubleComplex S22,
                                            double NoiseFloor, double nominalNoisePower,
                                            double nominalCalibrationNoisePower,
                                            double baselineLinearPowerGain,
                                            AlgorithmParameters algoParameterObj)
        {
            // Call order fixes how the shared generator's values are split between the four
            // calculations.
            double tempGain = CalculateGainWithError(S11, S12, S21, S22);
            double tempRCVRCal = CalculateRCVRCalWithError(NoiseFloor, algoParameterObj);
            double tempCal = CalculateCalWithError(NoiseFloor, nominalCalibrationNoisePower, algoParameterObj);
            double tempDUTNF = CalculateDUTWithError(S11, S12, S21, S22, 
                                                    NoiseFloor, nominalNoisePower, 
                                                    baselineLinearPowerGain, 
                                                    algoParameterObj);

            return 1 / tempGain + (tempRCVRCal * (tempDUTNF - tempCal)) / (k * algoParameterObj.Temperature * algoParameterObj.EffectiveBW * tempGain);
        }

        /// <summary>
        /// Converts the spread of samples into bounds dUTNF ± 2σ/√3. The lower bound is raised to 1
        /// before the dB conversion, so it is never below 0 dB and the logarithm never sees a
        /// non-positive value.
        /// </summary>
        private void CalculateUpperLowerUncertainty(double dUTNF, ref double upperUncertainty, ref double lowerUncertainty)
        {
            int lowerLimitValue = 1;

            double sd = StandardDeviation(FinalNoiseFigureError);
            upperUncertainty = dUTNF + 2 * sd / NMathFunctions.Sqrt(3);
            lowerUncertainty = dUTNF - 2 * sd / NMathFunctions.Sqrt(3);

            // For example, dUTNF = 1.05 with σ = 0.1 gives a lower bound of about 0.935, so it is
            // set to 1 (0 dB) and the event is raised.
            if (lowerUncertainty < lowerLimitValue)
            {
                lowerUncertainty = lowerLimitValue;
                RaiseErrorEvent("Some calculated values are constrained to upper/lower limits");
            }

            // Linear values become dB; both outputs are overwritten through the refs.
            upperUncertainty = 10 * NMathFunctions.Log10(upperUncertainty);
            lowerUncertainty = 10 * NMathFunctions.Log10(lowerUncertainty);
        }

        /// <summary>
        /// Sample standard deviation with an n − 1 divisor, computed from the FinalNoiseFigureError
        /// field. It returns 0 when the list is empty; a single sample gives 0/0, which is NaN.
        /// </summary>
        double StandardDeviation(List<double> finalNoiseFigureErrorList)
        {
            double stdDev = 0;
            double count = FinalNoiseFigureError.Count();
	        if( count > 0 ) 
            {
		        //  Compute mean
		        double mean = FinalNoiseFigureError.Average();

                double sumOfSquares = 0;
                for (int index = 0; index < count; index++) 
                {
                    sumOfSquares += NMathFunctions.Pow(FinalNoiseFigureError[index] - mean, PERFECT_SQUARE);
		        }
		        // For example, samples 1, 2 and 3 have mean 2 and a sum of squares of 2, so the
		        // result is √(2/2) = 1.
		        stdDev = NMathFunctions.Sqrt(sumOfSquares/(count - 1));
	        }
	        return stdDev;
        } // EndFunc: StantardDeviation
    }
}
