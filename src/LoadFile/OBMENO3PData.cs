/*
 * Holds three-port S-parameter data as a frequency list plus one complex list per parameter. The
 * parameter lists are stored in the dictionary list, keyed by SparamSXPEnum, and entry i of every
 * list belongs to frequency i. One constructor builds zero-filled lists from a frequency array;
 * the other reads a file through LoadFile, which turns each three-line record into a frequency and
 * nine values using the option line's unit and format. The S13, S23, S31, S32 and S33 properties
 * index that dictionary together with S11, S12, S21 and S22, which this class uses without
 * declaring. writeValues writes the same three-line layout back out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CenterSpace.NMath.Core;

namespace LoadFile
{
    /// <summary>
    /// Provide interface to hold the 3-port data set of a n-ports s-paramter file
    /// </summary>
    class OBMENO3PData : MTSXPData, IS3PData
    {
        /// <summary>
        /// provide load capability to create a OBMENO3PData type from a list of frequency, intialize all the (s11,s12,s13) to zero.
        /// </summary>
        /// <param name="Frequency">given a list of frequency</param>
        public OBMENO3PData(double[] Frequency)
        {
            NumPoints = Frequency.Length;
            this.freqlist = new List<double>(NumPoints);
            // Every enum value from S11 through S33 gets a list, and the loop below adds one
            // zeroVal to each per frequency, so all lists start NumPoints long and aligned with
            // freqlist.
            this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
            // intitalize the dictionary
            for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S33; j++)
                this.list.Add(j, new List<DoubleComplex>());

            // Set every S-parameter of each frequency to zero
            for (int k = 0; k < NumPoints; k++)
            {
                freqlist.Add(Frequency[k]);
                foreach (KeyValuePair<SparamSXPEnum, List<DoubleComplex>> S in this.list)
                    S.Value.Add(zeroVal);
            }
        }

        //The s3p-file contains the frequency, (s11,s12,s13,s21,s22,s23,s31,s32,s33)
        /// <summary>
        /// Provide load capability to create a OBMENO3PData type from a 3-port s-parameter file.
        /// </summary>
        /// <param name="filename">filename with full path</param>
        public OBMENO3PData(string filename)
        {
            // Shared with LoadFile as numstrings, it counts loop passes that finished; a blank,
            // comment or option line is one pass, and so is a whole three-line data record.
            int linecount = 0;
            if (System.IO.File.Exists(filename))
            {
                // The dictionary is filled before LoadFile runs because LoadFile appends through
                // the S-parameter properties, which look up these keys.
                this.freqlist = new List<double>();
                this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
                // intitalize the dictionary
                for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S33; j++)
                    this.list.Add(j, new List<DoubleComplex>());
               
                try
                {
                    // NumPoints is taken from LoadFile's count of data records, which matches the
                    // length each list grew to.
                    NumPoints = this.LoadFile(filename, ref linecount);
                }
                catch
                {
                    throw (new Exception("S3P file " + filename + " line " + linecount.ToString() +
                                            " is corrupted"));
                }
            }
            else
                throw (new Exception("File " + filename + " not found"));
        }

        /// <summary>
        /// Each property returns the list stored in the dictionary, so a caller's Add changes the
        /// data. The internal setter swaps in a new list object, after which earlier references no
        /// longer point at the stored data.
        /// </summary>
        public List<DoubleComplex> S13
        {
            get
            {
                return this.list[SparamSXPEnum.S13];
            }
            internal set
            {
                list[SparamSXPEnum.S13] = value;
            }
        }

        public List<DoubleComplex> S23
        {
            get
            {
                return this.list[SparamSXPEnum.S23];
            }
            internal set
            {
                list[SparamSXPEnum.S23] = value;
            }
        }

        public List<DoubleComplex> S32
        {
            get
            {
                return this.list[SparamSXPEnum.S32];
            }
            internal set
            {
                list[SparamSXPEnum.S32] = value;
            }
        }

        public List<DoubleComplex> S31
        {
            get
            {
                return this.list[SparamSXPEnum.S31];
            }
            internal set
            {
                list[SparamSXPEnum.S31] = value;
            }
        }

        public List<DoubleComplex> S33
        {
            get
            {
                return this.list[SparamSXPEnum.S33];
            }
            internal set
            {
                list[SparamSXPEnum.S33] = value;
            }
        }

        /// <summary>
        /// The caller supplies multiplier and cnvmode: multiplier scales each stored frequency, and
        /// ConvertSParamOut turns each value into the two numbers written for that parameter.
        /// </summary>
        protected override void writeValues(StreamWriter sw, double multiplier, ConvMode cnvmode)
        {
            for (int i = 0; i < NumPoints; i++) {
                // Each frequency point is written as three lines of three pairs, row by row: S11
                // S12 S13, then S21 S22 S23, then S31 S32 S33.
                sw.Write(string.Format(CultureInfo.InvariantCulture, "{0,0:F12}", multiplier * FreqList[i]));
                // Only the first of the three lines starts with the frequency, so a point is 1 +
                // 3×6 = 19 numbers, the count LoadFile checks for when reading.
                DoubleComplex dsx11 = ConvertSParamOut(cnvmode, S11[i]);
                sw.Write(formfloat(dsx11.Real));
                sw.Write(formfloat(dsx11.Imag));
                DoubleComplex dsx12 = ConvertSParamOut(cnvmode, S12[i]);
                sw.Write(formfloat(dsx12.Real));
                sw.Write(formfloat(dsx12.Imag));
                DoubleComplex dsx13 = ConvertSParamOut(cnvmode, S13[i]);
                sw.Write(formfloat(dsx13.Real));
                // WriteLine after the third pair of each row ends that line, giving three lines
                // per point.
                sw.WriteLine(formfloat(dsx13.Imag));
                DoubleComplex dsx21 = ConvertSParamOut(cnvmode, S21[i]);
                sw.Write(formfloat(dsx21.Real));
                sw.Write(formfloat(dsx21.Imag));
                DoubleComplex dsx22 = ConvertSParamOut(cnvmode, S22[i]);
                sw.Write(formfloat(dsx22.Real));
                sw.Write(formfloat(dsx22.Imag));
                DoubleComplex dsx23 = ConvertSParamOut(cnvmode, S23[i]);
                sw.Write(formfloat(dsx23.Real));
                sw.WriteLine(formfloat(dsx23.Imag));
                DoubleComplex dsx31 = ConvertSParamOut(cnvmode, S31[i]);
                sw.Write(formfloat(dsx31.Real));
                sw.Write(formfloat(dsx31.Imag));
                DoubleComplex dsx32 = ConvertSParamOut(cnvmode, S32[i]);
                sw.Write(formfloat(dsx32.Real));
                sw.Write(formfloat(dsx32.Imag));
                DoubleComplex dsx33 = ConvertSParamOut(cnvmode, S33[i]);
                sw.Write(formfloat(dsx33.Real));
                sw.WriteLine(formfloat(dsx33.Imag));
            }
        }

        //reading line from the file and crunch it
        //then return it with a leading space
        private string ReadLine(StreamReader reader)
        {
            //reading line from the file
            string rline = reader.ReadLine();
            // At end of file reader.ReadLine returns null, so Trim throws and the constructor
            // reports a corrupted file. Continuation lines are taken as they come, without
            // skipping blank or comment lines.
            rline = rline.Trim().ToUpper();
            rline = CrunchLine(rline);

            // The leading space keeps the last token of the previous line from running into the
            // first token of this one when the lines are joined.
            return (" " + rline);
        }

        /// <summary>
        ///  Read 3-Port data in three lines
        /// </summary>
        /// <param name="filename">file that contains Ts data</param>
        /// <param name="numstrings">current line</param>
        /// <returns></returns>
        public override int LoadFile(string filename, ref int numstrings)
        {
            // Counts data records, not file lines; this becomes NumPoints.
            int linecount = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                bool lastline = false;
                String sep = " ";
                char[] sepSplitter = sep.ToCharArray();
                String[] tsoks = null;
                String cline = null;
                // Without an option line, frequencies are read as GHz and values as MagPhase.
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
                    // Trimming and upper-casing first makes option keywords case-insensitive, so
                    // "# mhz s ri r 50" works.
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
                        // Replacing '#' by a space leaves a leading space, so the split yields an
                        // empty token 0, the unit at 1, the parameter type at 2 (not read) and the
                        // format at 3. Example: "# MHZ S RI R 50" sets the multiplier to 1e6 and
                        // selects RealImag; fewer than four tokens throws an index error.
                        tsoks = cline.Split(sepSplitter);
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
                        // A later option line replaces the unit and format for the records after
                        // it.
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
                        // Read 3-Port data in three line
                        ++linecount;

                        // A record is this line plus the next two, each appended by ReadLine with
                        // a space in front, then crunched and split as one.
                        cline += this.ReadLine(reader);
                        cline += this.ReadLine(reader);
                        cline = CrunchLine(cline);
                        tsoks = cline.Split(sepSplitter);

                        // A three-port point needs the frequency plus nine value pairs, 1 + 9×2 =
                        // 19 tokens; any other count aborts the load.
                        if (tsoks.Length != 19)
                            throw new Exception("");
                        // Example: under "# MHZ S MA R 50", a record starting "915" stores 9.15e8
                        // Hz.
                        this.FreqList.Add(freqmultiplier *
                                    Convert.ToDouble(tsoks[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                        // Pairs follow row order: S(r,c) takes token 1 + 2×(3(r−1)+(c−1)) and the
                        // one after it, so S23 uses tokens 11 and 12.
                        this.S11.Add(ConvertSParam(cnvmode, tsoks[1], tsoks[2]));
                        this.S12.Add(ConvertSParam(cnvmode, tsoks[3], tsoks[4]));
                        this.S13.Add(ConvertSParam(cnvmode, tsoks[5], tsoks[6]));
                        this.S21.Add(ConvertSParam(cnvmode, tsoks[7], tsoks[8]));
                        this.S22.Add(ConvertSParam(cnvmode, tsoks[9], tsoks[10]));
                        this.S23.Add(ConvertSParam(cnvmode, tsoks[11], tsoks[12]));
                        this.S31.Add(ConvertSParam(cnvmode, tsoks[13], tsoks[14]));
                        this.S32.Add(ConvertSParam(cnvmode, tsoks[15], tsoks[16]));
                        this.S33.Add(ConvertSParam(cnvmode, tsoks[17], tsoks[18]));

                    }
                    // Counted for every non-null line handled, including skipped ones, so the
                    // constructor's error message can give a position.
                    numstrings++;
                }
            }
            return (linecount);
        }
    }
}
