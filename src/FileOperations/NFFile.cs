/*
 * Loads a noise figure file through NoiseFigureData, keeps its frequency and noise figure lists,
 * and publishes a linear spline of noise figure against frequency into the shared ParameterAccess
 * object. After a successful load it records the bare file name and refills a two-column table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoadFile;
using CenterSpace.NMath.Core;
using Presenters;
using System.Data;

namespace FileOperations
{
    public class NFFile
    {
        ParameterAccess parameterAccessObj;
        public List<double> FreqList { get; set; }
        public List<double> NFList { get; set; }
        public string FileName { get; set; }
        public DataTable LoadedDataTable { get; set; }
        public NFFile(ParameterAccess parameterAccessObj)
        {
            this.parameterAccessObj = parameterAccessObj;
            FreqList = new List<double>();
            NFList = new List<double>();
            LoadedDataTable = new DataTable();
            LoadedDataTable.Columns.Add("Frequency");
            LoadedDataTable.Columns.Add("NF");
            FileName = "None";
        }
        public void readNFFile(String fileName)
        {
            NoiseFigureData nFData;
            try
            {
                nFData = new NoiseFigureData(fileName);
                FreqList = nFData.Freqlist ;
                NFList = nFData.NFList;
                // If the spline constructor throws, FreqList and NFList already hold the new data,
                // while FileName and the table still describe the previous load.
                parameterAccessObj.InterPolationLoadedNF = new LinearSpline(new DoubleVector(FreqList.ToArray()), new DoubleVector(NFList.ToArray()));
            }
            catch (Exception e)
            {
                throw e;
            }

            String[] splitedName = fileName.Split('\\');
            FileName = splitedName[splitedName.Length - 1];
            LoadedDataTable.Clear();
            for (int i = 0; i < FreqList.Count; i++)
            {
                DataRow tableRow = LoadedDataTable.NewRow();
                tableRow["Frequency"] = FreqList[i];
                // Unlike the gain table, noise figure values are written as read, with no dB
                // conversion.
                tableRow["NF"] =  (NFList[i]);
                LoadedDataTable.Rows.Add(tableRow);
            }
        }
    }
}
