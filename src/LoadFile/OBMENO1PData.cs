using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CenterSpace.NMath.Core;


namespace LoadFile
{
    /// <summary>
    /// provide interface to hold 1-port data set of a n-ports s-paramter file
    /// </summary>
    class OBMENO1PData : MTSXPData, IS1PData
    {
        /// <summary>
        /// provide load capability to create a OBMENO1PData type from a list of frequency, intialize all the s11 to zero.
        /// </summary>
        /// <param name="Frequency">given a list of frequency</param>
        public OBMENO1PData(double[] Frequency)
        {
            // NumPoints is set from the array length so each S-parameter list gets exactly one
            // zero entry per frequency; an empty array gives empty lists.
            NumPoints = Frequency.Length;
            this.freqlist = new List<double>(NumPoints);
            // Only the S11 key is created, so any accessor for another parameter would throw
            // KeyNotFoundException on this object.
            this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
            // intitalize the dictionary
            for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S11; j++)
                this.list.Add(j, new List<DoubleComplex>());

            // Set every S-parameter of each frequency to zero
            for (int k = 0; k < NumPoints; k++)
            {
                freqlist.Add(Frequency[k]);
                foreach (KeyValuePair<SparamSXPEnum, List<DoubleComplex>> S in this.list)
                    S.Value.Add(zeroVal);
            }
        }

        //The s-file contains the frequency, (s11)
        //provide load file capability to create a OBMENO1PData type from a 1-port s-parameter file.
        /// <param name="filename">filename with full path</param>
        public OBMENO1PData(string filename)
        {
            int linecount = 0;
            if (System.IO.File.Exists(filename))
            {
                this.freqlist = new List<double>();
                this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
                // intitalize the dictionary
                for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S11; j++)
                    this.list.Add(j, new List<DoubleComplex>());
               
                // Any failure inside LoadFile, including a bad option line or token count, is
                // rethrown as one generic corruption message naming the line that failed.
                try
                {
                    // NumPoints becomes the count of data lines read; blank, comment and option
                    // lines are not counted.
                    NumPoints = this.LoadFile(filename, ref linecount);
                }
                catch
                {
                    throw (new Exception("S1P file " + filename + " line " + (linecount + 1).ToString() +
                                            " is corrupted"));
                }
            }
            else
                throw (new Exception("File " + filename + " not found"));
        }

        protected override void writeValues(StreamWriter sw, double multiplier, ConvMode cnvmode)
        {
            for (int i = 0; i < NumPoints; i++) {
                // Frequency is scaled by the caller's multiplier, e.g. 2.4e9 Hz written with a
                // 1e-9 multiplier becomes 2.4 for a GHz file.
                sw.Write(string.Format(CultureInfo.InvariantCulture, "{0,0:F12}", multiplier * FreqList[i]));
                DoubleComplex dsx11 = ConvertSParamOut(cnvmode, S11[i]);
                sw.Write(formfloat(dsx11.Real));
                sw.WriteLine(formfloat(dsx11.Imag));

            }
        }
        /// <summary>
        /// Lines are upper-cased first, so option keywords match regardless of case. Frequency
        /// defaults to GHz and data to magnitude/angle until an option line says otherwise.
        /// </summary>
        public override int LoadFile(string filename, ref int numstrings)
        {
            int linecount = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                bool lastline = false;
                String sep = " ";
                char[] sepSplitter = sep.ToCharArray();
                String[] tsoks = null;
                String cline = null;
                double freqmultiplier = 1e09;
                ConvMode cnvmode = ConvMode.MagPhase;

                while (!lastline)
                {
                    cline = reader.ReadLine();
                    if (cline == null)
                    {
                        lastline = true;
                        continue;
                    }
                    cline = cline.Trim().ToUpper();
                    if (cline == "")
                        ; // Blank line
                    else if (cline[0] == '!' || cline[0] == ';')
                        ; // Comments line start with a ! or ;
                    else if (cline[0] == '#')
                    {   // Option line in this format
                        // # HZ S DB R 50 
                        cline = cline.Replace('#', ' ');
                        cline = CrunchLine(cline);
                        tsoks = cline.Split(sepSplitter);
                        // Token 0 is empty because the '#' was replaced by a space, so the unit is
                        // token 1 and the format is token 3, e.g. "# HZ S DB R 50" gives HZ and
                        // DB.
                        cline = tsoks[1];
                        if (cline == "HZ")
                            freqmultiplier = 1.0;
                        else if (cline == "KHZ")
                            freqmultiplier = 1.0e03;
                        else if (cline == "MHZ")
                            freqmultiplier = 1.0e06;
                        else if (cline == "GHZ")
                            freqmultiplier = 1.0e09;
                        else
                            throw new Exception("");
                        cline = tsoks[3];
                        if (cline == "DB")
                            cnvmode = ConvMode.LogMagPhase;
                        else if (cline == "MA")
                            cnvmode = ConvMode.MagPhase;
                        else if (cline == "RI")
                            cnvmode = ConvMode.RealImag;
                        else
                            throw new Exception("");
                    }
                    else
                    {
                        // Read 1-Port data in one line
                        ++linecount;
                        cline = CrunchLine(cline);
                        tsoks = cline.Split(sepSplitter);
                        // A data line must hold exactly frequency plus one real/imag or mag/angle
                        // pair; extra columns or a trailing comment make the file fail.
                        if (tsoks.Length != 3)
                            throw new Exception("");
                        this.FreqList.Add(freqmultiplier *
                                    Convert.ToDouble(tsoks[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                        this.S11.Add(ConvertSParam(cnvmode, tsoks[1], tsoks[2]));

                    }
                    // numstrings counts every non-null line including comments, while the return
                    // value counts only data lines.
                    numstrings++;
                }
            }
            return (linecount);
        }
    }
}
