/*
 * Loads a gain file through GainData, keeps its frequency and gain lists, and publishes a linear
 * spline of gain against frequency into the shared ParameterAccess object. After a successful load
 * it records the bare file name and refills a two-column table in which gain is shown in dB.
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
    public class GainTXTFile
    {
        ParameterAccess parameterAccessObj;
        public List<double> FreqList { get; set; }
        public List<double> GainList { get; set; }
        public string FileName { get; set; }
        public DataTable LoadedDataTable { get; set; }
        public GainTXTFile(ParameterAccess parameterAccessObj)
        {
            this.parameterAccessObj = parameterAccessObj;
            FreqList = new List<double>();
            GainList = new List<double>();
            LoadedDataTable = new DataTable();
            LoadedDataTable.Columns.Add("Frequency");
            LoadedDataTable.Columns.Add("Gain");
            FileName = "None";
        }
        public void readGainTXTFile(String fileName)
        {
            GainData gainData;
            try
            {
                gainData = new GainData(fileName);
                FreqList = gainData.Freqlist;
                GainList = gainData.GainList;
                // The spline is built on the gain values as loaded, not on the dB figures that the
                // table below shows.
                parameterAccessObj.InterPolationLoadedGainConversion_Gain = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(GainList.ToArray()));
            }
            catch (Exception e)
            {
                throw e;
            }
            
            String[] splitedName = fileName.Split('\\');
            // Keeps only the text after the last backslash; a name without a backslash is kept
            // whole.
            FileName = splitedName[splitedName.Length - 1];
            LoadedDataTable.Clear();
            for (int i = 0; i < FreqList.Count; i++)
            {
                DataRow tableRow = LoadedDataTable.NewRow();
                tableRow["Frequency"] = FreqList[i];
                // The value is 20·log10 of the loaded value, so a gain of 10 shows as 20 dB and a
                // gain of 1 as 0 dB.
                tableRow["Gain"] =  (20 * NMathFunctions.Log10(GainList[i]));
                LoadedDataTable.Rows.Add(tableRow);
            }
        }
    }
}
