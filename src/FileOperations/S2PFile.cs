/*
 * Loads a two-port S-parameter file through OBMENO2PData and keeps its frequency list and four
 * complex parameter lists. For each parameter it derives linear magnitude and unwrapped phase in
 * radians, and publishes a linear spline of each against frequency into the shared ParameterAccess
 * object, eight splines in all. It then records the bare file name and refills a table of
 * magnitudes in dB and wrapped angles in degrees. getMagPhase splits each sample and passes the
 * raw angles to unwrap_dj, which removes the 2π jumps that Atan2 produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using LoadFile;
using CenterSpace.NMath.Core;
using Presenters;

namespace FileOperations
{
    public class S2PFile
    {
        ParameterAccess parameterAccessObj;
        public List<double> FreqList { get; set; }
        public List<DoubleComplex> S11 { get; set; }
        public List<DoubleComplex> S12 { get; set; }
        public List<DoubleComplex> S21 { get; set; }
        public List<DoubleComplex> S22 { get; set; }
        public string FileName { get; set; }
        public DataTable LoadedDataTable { get; set; }
        public S2PFile(ParameterAccess parameterAccessObj)
        {
            this.parameterAccessObj = parameterAccessObj;
            FreqList = new List<double>();
            S11 = new List<DoubleComplex>();
            S12 = new List<DoubleComplex>();
            S21 = new List<DoubleComplex>();
            S22 = new List<DoubleComplex>();
            LoadedDataTable = new DataTable();
            LoadedDataTable.Columns.Add("Frequency");
            LoadedDataTable.Columns.Add("ms11");
            LoadedDataTable.Columns.Add("as11");
            LoadedDataTable.Columns.Add("ms21");
            LoadedDataTable.Columns.Add("as21");
            LoadedDataTable.Columns.Add("ms12");
            LoadedDataTable.Columns.Add("as12");
            LoadedDataTable.Columns.Add("ms22");
            LoadedDataTable.Columns.Add("as22");
            FileName = "None";
        }

        public void readS2PFile(String fileName)
        {
            OBMENO2PData mtData;
            try
            {
                mtData = new OBMENO2PData(fileName);
                S11= mtData.S11;
                S12= mtData.S12;
                S21= mtData.S21;
                S22= mtData.S22;
                FreqList = mtData.FreqList;
            }
            catch (Exception e)
            {
                throw e;
            }
            // The splines store linear magnitude and unwrapped radians, while the table below
            // shows dB and wrapped degrees, so interpolated values and displayed values use
            // different units.
            List<double> magS = new List<double>();
            List<double> phaseS_Unwrapped = new List<double>();
            magS.Clear();
            phaseS_Unwrapped.Clear();
            getMagPhase(S11, ref magS, ref phaseS_Unwrapped);
            parameterAccessObj.InterPolationLoaded_ms11 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(magS.ToArray()));
            parameterAccessObj.InterPolationLoaded_as11 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(phaseS_Unwrapped.ToArray()));
            // magS must be cleared between parameters because getMagPhase appends to it; without
            // this it would grow to 2N, then 3N entries and no longer match FreqList.
            // phaseS_Unwrapped is replaced by a new list inside getMagPhase, so its Clear does not
            // affect the result.
            magS.Clear();
            phaseS_Unwrapped.Clear();
            getMagPhase(S12, ref magS, ref phaseS_Unwrapped);
            parameterAccessObj.InterPolationLoaded_ms12 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(magS.ToArray()));
            parameterAccessObj.InterPolationLoaded_as12 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(phaseS_Unwrapped.ToArray()));
            magS.Clear();
            phaseS_Unwrapped.Clear();
            getMagPhase(S21, ref magS, ref phaseS_Unwrapped);
            parameterAccessObj.InterPolationLoaded_ms21 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(magS.ToArray()));
            parameterAccessObj.InterPolationLoaded_as21 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(phaseS_Unwrapped.ToArray()));
            magS.Clear();
            phaseS_Unwrapped.Clear();
            getMagPhase(S22, ref magS, ref phaseS_Unwrapped);
            parameterAccessObj.InterPolationLoaded_ms22 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(magS.ToArray()));
            parameterAccessObj.InterPolationLoaded_as22 = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(phaseS_Unwrapped.ToArray()));
            String[] splitedName = fileName.Split('\\');
            FileName = splitedName[splitedName.Length - 1];
            LoadedDataTable.Clear();
            for (int i = 0; i < FreqList.Count; i++)
            {
                DataRow tableRow = LoadedDataTable.NewRow();
                tableRow["Frequency"] = FreqList[i];
                // The table shows each S-parameter's magnitude in dB and its angle in degrees.
                tableRow["ms11"] = (20 * NMathFunctions.Log10(NMathFunctions.Abs(S11[i])));
                // Atan2 keeps the angle within ±180°, so the table shows the wrapped phase; a
                // point at 0.5 + 0.5i shows about -3.01 dB and 45°.
                tableRow["as11"] = NMathFunctions.Atan2(S11[i].Imag, S11[i].Real) * (180 / Math.PI);
                tableRow["ms12"] = (20 * NMathFunctions.Log10(NMathFunctions.Abs(S12[i])));
                tableRow["as12"] = NMathFunctions.Atan2(S12[i].Imag, S12[i].Real) * (180 / Math.PI);
                tableRow["ms21"] = (20 * NMathFunctions.Log10(NMathFunctions.Abs(S21[i])));
                tableRow["as21"] = NMathFunctions.Atan2(S21[i].Imag, S21[i].Real) * (180 / Math.PI);
                tableRow["ms22"] = (20 * NMathFunctions.Log10(NMathFunctions.Abs(S22[i])));
                tableRow["as22"] = NMathFunctions.Atan2(S22[i].Imag, S22[i].Real) * (180 / Math.PI);
                LoadedDataTable.Rows.Add(tableRow);
            }
        }

        /// <summary>
        /// Walks the samples once, appending each magnitude sqrt(re² + im²) to the caller's list
        /// and collecting Atan2 angles in radians. It then replaces phase_Unwrappped with the
        /// unwrapped copy of those angles.
        /// </summary>
        private void getMagPhase(List<DoubleComplex> parameter, ref List<double> magnitude, ref List<double> phase_Unwrappped)
        {
            List<double> phase = new List<double>();            
            for (int i = 0; i < parameter.Count; i++)
            {
                double real = parameter[i].Real;
                double img = parameter[i].Imag;
                double mag = NMathFunctions.Sqrt(((real) * (real)) + ((img) * (img)));
                double arg = NMathFunctions.Atan2(img, real);
                magnitude.Add(mag);
                phase.Add(arg);
            }
            unwrap_dj(phase, out phase_Unwrappped);
        }

        /// <summary>
        /// The first value is kept, and each later value is the previous unwrapped value plus the
        /// step between raw samples, shifted by 2π when the step exceeds π in size. Atan2 outputs
        /// lie within [-π, π], so each step lies within [-2π, 2π], and one shift brings it back
        /// within [-π, π]. Example: raw 3.0 then -3.0 gives a step of -6.0, which is below -π, so
        /// the second output is 3.0 + 2π - 6.0 ≈ 3.283.
        /// </summary>
        public static void unwrap_dj(List<double> phasein, out List<double> myPhaseU)
        {
            int npts = phasein.Count;
            myPhaseU = new List<double>();
            DoubleVector dPhase = new DoubleVector(npts);
            // An empty input returns an empty list; a single value returns just that value.
            if (npts < 1)
            {
                return;
            }
            myPhaseU.Add(phasein[0]);
            for (int i = 1; i < npts; i++)
            {
                // dPhase[0] stays zero and is never read, because steps start at index 1.
                dPhase[i] = phasein[i] - phasein[i - 1];
            }
            for (int i = 1; i < npts; i++)
            {
                // The tests are strict, so a step of exactly ±π is left unshifted.
                if (dPhase[i] > Math.PI)
                {
                    myPhaseU.Add( myPhaseU[i - 1] - 2 * Math.PI + dPhase[i]);
                }
                else if (dPhase[i] < -Math.PI)
                {
                    myPhaseU.Add(myPhaseU[i - 1] + 2 * Math.PI + dPhase[i]);
                }
                else
                {
                    myPhaseU.Add(myPhaseU[i - 1] + dPhase[i]);
                }
            }
        }
    }
}
