// Stand-in for the CenterSpace NMath numeric library (CenterSpace.NMath.Core), which no package
// registry serves. It holds only the members this program calls and hands the work on to
// System.Numerics.Complex and MathNet.Numerics.
using System;
using System.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Random;

namespace CenterSpace.NMath.Core
{
    /// <summary>
    /// A complex number of doubles.
    /// </summary>
    public struct DoubleComplex
    {
        private readonly Complex value;

        public DoubleComplex(double real) : this(new Complex(real, 0.0)) { }

        public DoubleComplex(double real, double imag) : this(new Complex(real, imag)) { }

        private DoubleComplex(Complex value) { this.value = value; }

        public double Real { get { return value.Real; } }

        public double Imag { get { return value.Imaginary; } }

        internal Complex Value { get { return value; } }

        public static implicit operator DoubleComplex(double real) { return new DoubleComplex(real); }

        internal static DoubleComplex Of(Complex value) { return new DoubleComplex(value); }

        public static DoubleComplex operator +(DoubleComplex a, DoubleComplex b) { return Of(a.value + b.value); }

        public static DoubleComplex operator -(DoubleComplex a, DoubleComplex b) { return Of(a.value - b.value); }

        public static DoubleComplex operator *(DoubleComplex a, DoubleComplex b) { return Of(a.value * b.value); }

        public static DoubleComplex operator /(DoubleComplex a, DoubleComplex b) { return Of(a.value / b.value); }

        public static DoubleComplex operator -(DoubleComplex a) { return Of(-a.value); }

        public override string ToString() { return "(" + Real + "," + Imag + ")"; }
    }

    /// <summary>
    /// A vector of doubles, zero-filled when made from a length.
    /// </summary>
    public class DoubleVector
    {
        internal readonly Vector<double> Vector;

        public DoubleVector(int n) { Vector = Vector<double>.Build.Dense(n); }

        public DoubleVector(double[] values) { Vector = Vector<double>.Build.DenseOfArray((double[])values.Clone()); }

        public double this[int i]
        {
            get { return Vector[i]; }
            set { Vector[i] = value; }
        }
    }

    /// <summary>
    /// A zero-filled matrix of complex numbers.
    /// </summary>
    public class DoubleComplexMatrix
    {
        internal readonly Matrix<Complex> Matrix;

        public DoubleComplexMatrix(int rows, int columns) : this(Matrix<Complex>.Build.Dense(rows, columns)) { }

        private DoubleComplexMatrix(Matrix<Complex> matrix) { Matrix = matrix; }

        internal static DoubleComplexMatrix Of(Matrix<Complex> matrix) { return new DoubleComplexMatrix(matrix); }

        public DoubleComplex this[int row, int column]
        {
            get { return DoubleComplex.Of(Matrix[row, column]); }
            set { Matrix[row, column] = value.Value; }
        }
    }

    /// <summary>
    /// Piecewise linear interpolation through the points; past either end the first or last
    /// segment's straight line goes on.
    /// </summary>
    public class LinearSpline
    {
        private readonly MathNet.Numerics.Interpolation.LinearSpline spline;

        public LinearSpline(DoubleVector x, DoubleVector y)
        {
            spline = MathNet.Numerics.Interpolation.LinearSpline.Interpolate(x.Vector.ToArray(), y.Vector.ToArray());
        }

        public double Evaluate(double x) { return spline.Interpolate(x); }
    }

    /// <summary>
    /// Uniform random numbers in [0, 1).
    /// </summary>
    public class RandGenUniform
    {
        private readonly MersenneTwister generator = new MersenneTwister(RandomSeed.Robust(), true);

        public double NextDouble() { return generator.NextDouble(); }
    }

    /// <summary>
    /// Math functions on doubles, complex numbers and complex matrices.
    /// </summary>
    public static class NMathFunctions
    {
        public const double Pi = Math.PI;

        public static double Sin(double x) { return Math.Sin(x); }

        public static double Cos(double x) { return Math.Cos(x); }

        public static double Abs(double x) { return Math.Abs(x); }

        public static double Abs(DoubleComplex z) { return z.Value.Magnitude; }

        public static double Pow(double x, double y) { return Math.Pow(x, y); }

        public static double Log10(double x) { return Math.Log10(x); }

        public static double Sqrt(double x) { return Math.Sqrt(x); }

        public static double Exp(double x) { return Math.Exp(x); }

        public static double Atan2(double y, double x) { return Math.Atan2(y, x); }

        public static DoubleComplex Determinant(DoubleComplexMatrix a) { return DoubleComplex.Of(a.Matrix.Determinant()); }

        public static DoubleComplexMatrix Product(DoubleComplexMatrix a, DoubleComplexMatrix b) { return DoubleComplexMatrix.Of(a.Matrix * b.Matrix); }
    }
}
