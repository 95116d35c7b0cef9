/*
 * Describes how loaded measurement files are held in memory: multi-port S-parameter data as
 * complex values per frequency, and plain frequency/value lists for noise-figure and gain text
 * files. The S1P through S4P interfaces build on IMTSXPData, and each adds named accessors for its
 * extra port pairs. SparamData offers the same traces keyed by SparamSXPEnum. IMTS2PData stands
 * outside that hierarchy and has its own write and swap methods. The two text-data interfaces have
 * no access modifier, so they are internal to their assembly.
 */
using System.Collections.Generic;
using CenterSpace.NMath.Core;

namespace LoadFile
{
    /// <summary>
    /// public enums
    /// </summary>
    public enum ConvMode { RealImag, MagPhase, LogMagPhase };
    /// <summary>
    /// GainConvMode and NFConvMode repeat ConvMode's three members in the same order and add LogMag
    /// as a fourth.
    /// </summary>
    public enum GainConvMode { RealImag, MagPhase, LogMagPhase, LogMag };
    public enum NFConvMode { RealImag, MagPhase, LogMagPhase, LogMag };
    /// <summary>
    /// Sixteen members, one for each entry of a 4x4 matrix. The enum values follow this declaration
    /// order, which is not row-major (S13 is 4 and S31 is 5), so an integer value cannot be
    /// computed from port indices.
    /// </summary>
    public enum SparamSXPEnum { S11, S12, S21, S22, S13, S31, S23, S32, S33, S14, S24, S34, S41, S42, S43, S44 };


    /// <summary>
    /// common S-parameter file data
    /// </summary>
    public interface IMTSXPData
    {
        int NumPoints
        {
            get;
            set;
        }

        List<double> FreqList
        {
            get;
        }

        /// <summary>
        /// convmode is a plain int rather than one of the conversion-mode enums declared above.
        /// </summary>
        void writesFile(int convmode, string filename);

        IDictionary<SparamSXPEnum, List<DoubleComplex>> SparamData
        {
            get;
        }
    }

    /// <summary>
    /// S1P file data
    /// </summary>
    public interface IS1PData : IMTSXPData
    {
        List<DoubleComplex> S11 { get; }
    }



    /// <summary>
    /// obmeno2p data
    /// </summary>
    public interface IMTS2PData
    {

        int NumPoints
        {
            get;
            set;
        }

        List<double> FreqList
        {
            get;
        }

        List<DoubleComplex> S11
        {
            get;
        }

        List<DoubleComplex> S12
        {
            get;
        }

        List<DoubleComplex> S21
        {
            get;
        }

        List<DoubleComplex> S22
        {
            get;
        }

        void writes2pfile(int convmode, string filename);
        void SwapS2PData();
    }

    /// <summary>
    /// S2P file data
    /// </summary>
    public interface IS2PData : IMTSXPData
    {
        List<DoubleComplex> S11 { get; }

        List<DoubleComplex> S12 { get; }

        List<DoubleComplex> S21 { get; }

        List<DoubleComplex> S22 { get; }
    }

    /// <summary>
    /// S3P file data
    /// </summary>
    public interface IS3PData : IS2PData, IMTSXPData
    {
        List<DoubleComplex> S13 { get; }

        List<DoubleComplex> S23 { get; }

        List<DoubleComplex> S32 { get; }

        List<DoubleComplex> S31 { get; }

        List<DoubleComplex> S33 { get; }
    }

    /// <summary>
    /// S4P file data
    /// </summary>
    public interface IS4PData : IS3PData, IS2PData, IMTSXPData
    {
        List<DoubleComplex> S14 { get; }

        List<DoubleComplex> S41 { get; }

        List<DoubleComplex> S24 { get; }

        List<DoubleComplex> S42 { get; }

        List<DoubleComplex> S34 { get; }

        List<DoubleComplex> S43 { get; }

        List<DoubleComplex> S44 { get; }

        /// <summary>
        /// CleanAndClear is declared only on the four-port interface, not on the S1P, S2P or S3P
        /// interfaces.
        /// </summary>
        void CleanAndClear();
    }

    interface INoiseFigureTXTData
    {
        int Numpoints
        {
            get;
            set;
        }

        List<double> Freqlist 
        {
            get;
            set;
        }

        List<double> NFList 
        {
            get;
            set;
        }
    }

    interface IGainTXTData
    {
        int Numpoints
        {
            get;
            set;
        }
        List<double> Freqlist
        {
            get;
            set;
        }
        List<double> GainList
        {
            get;
            set;
        }
    }
}
