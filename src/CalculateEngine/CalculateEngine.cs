/*
 * Declares the contract of a calculation engine: from one point's four complex S-parameters, noise
 * values, a baseline linear power gain and an AlgorithmParameters object, it produces either a
 * gain with an uncertainty or upper and lower uncertainty values, and it raises ErrorEvent for
 * errors or warnings.
 */
using System;
using CenterSpace.NMath.Core;
using FileOperations;

namespace CalculateEngine
{
    /// <summary>
    /// Delegate method for ErrorEvent.
    /// </summary>
    public delegate void ErrorEventDelegate(object sender, SweepController.ErrorEventArgs e);

    public interface ICalculateEngine
    {
        /// <summary>
        /// Both bounds come back through ref arguments, so callers must pass variables that are
        /// already assigned.
        /// </summary>
        void CalculateUncertainty(DoubleComplex S11, DoubleComplex S12,
                                DoubleComplex S21, DoubleComplex S22, double noiseFloor,
                                double dUTNF, double nominalNoisePower, double nominalCalibrationNoisePower,
                                double BaselineLinearPowerGain, AlgorithmParameters algoParameterObj,
                                ref double upperUncertainty, ref double lowerUncertanty);

        void CalculateGain(DoubleComplex S11, DoubleComplex S12, DoubleComplex S21,
                DoubleComplex S22, double noiseFloor, double dUTNF, double BaselineLinearPowerGain,
                AlgorithmParameters algoParameterObj, ref double rCVRGain, ref double finalUncertainty);

        /// <summary>
        /// Event for error for warning.
        /// </summary>
        event ErrorEventDelegate ErrorEvent;
    }
}
