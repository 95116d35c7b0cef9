/*
 * Holds four-port S-parameter data as a frequency list plus complex lists S11 through S44. The
 * lists are kept in the dictionary list, keyed by SparamSXPEnum, and entry i of every list belongs
 * to frequency i. An instance can be built zero-filled from a frequency array, loaded from a file
 * by LoadFile, or copied point by point from another dictionary and frequency list. LoadFile joins
 * each four-line record and splits it into a frequency and sixteen value pairs. The twelve
 * properties declared here, with S11, S12, S21 and S22 that the class uses without declaring,
 * index that dictionary, and writeValues writes the four-line layout LoadFile reads.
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
    /// provide interface to hold the 4-port data set of a n-ports s-paramter file
    /// </summary>
    class OBMENO4PData : MTSXPData
    {
        /// <summary>
        /// provide load capability to create a OBMENO4PData type from a list of frequency, intialize all the (s11,s12,s13,s14) to zero.
        /// </summary>
        /// <param name="Frequency">given a list of frequency</param>
        public OBMENO4PData(double[] Frequency)
        {
            NumPoints = Frequency.Length;
            this.freqlist = new List<double>(NumPoints);
            // Every enum value from S11 through S44 gets a list, and the loop below adds one
            // zeroVal to each per frequency, so all lists start NumPoints long and aligned with
            // freqlist.
            this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
            // intitalize the dictionary
            for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S44; j++)
                this.list.Add(j, new List<DoubleComplex>());

            // Set every S-parameter of each frequency to zero
            for (int k = 0; k < NumPoints; k++)
            {
                freqlist.Add(Frequency[k]);
                foreach (KeyValuePair<SparamSXPEnum, List<DoubleComplex>> S in this.list)
                    S.Value.Add(zeroVal);
            }
        }

        //The s-file contains the frequency, (s11 ... s14, s21 ... s24, s31 ... s34, s41 ... s44)
        /// <summary>
        /// provide load file capability to create a OBMENO4PData type from a 4-port s-parameter file.
        /// </summary>
        /// <param name="filename">filename with full path</param>
        public OBMENO4PData(string filename)
        {
            // Shared with LoadFile as numstrings, it counts finished loop passes: one per blank,
            // comment or option line and one per whole four-line record.
            int linecount = 0;
            if (System.IO.File.Exists(filename))
            {
                // The dictionary must hold its keys before LoadFile runs, since LoadFile appends
                // through properties that look them up.
                this.freqlist = new List<double>();
                this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
                // intitalize the dictionary
                for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S44; j++)
                    this.list.Add(j, new List<DoubleComplex>());
               
                try
                {
                    NumPoints = this.LoadFile(filename, ref linecount);
                }
                catch
                {
                    throw (new Exception("S4P file " + filename + " line " + linecount.ToString() +
                                            " is corrupted"));
                }
            }
            else
                throw (new Exception("File " + filename + " not found"));
        }

        /// <summary>
        /// Copies the first Oflist.Count entries of each of the sixteen parameters from slist into
        /// new lists, so later Adds to slist's lists do not reach this object. slist needs every
        /// key from S11 to S44 with at least that many entries per list, or a lookup or index error
        /// is thrown.
        /// </summary>
        public OBMENO4PData(IDictionary<SparamSXPEnum, List<DoubleComplex>> slist, List<double> Oflist)
        {
            int length = Oflist.Count;
            this.freqlist = new List<double>(NumPoints);
            this.list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
            // intitalize the dictionary
            for (SparamSXPEnum j = SparamSXPEnum.S11; j <= SparamSXPEnum.S44; j++)
                this.list.Add(j, new List<DoubleComplex>(NumPoints));
            // NumPoints is assigned after the lists exist and drives the copy loop, so it equals
            // Oflist.Count.
            NumPoints = length;

            for (int i = 0; i < NumPoints; i++)
            {
                // The order matches the other constructors: frequency first, then S11 through S44
                // row by row, all at index i.
                this.FreqList.Add(Oflist[i]);
                this.S11.Add(slist[SparamSXPEnum.S11][i]);
                this.S12.Add(slist[SparamSXPEnum.S12][i]);
                this.S13.Add(slist[SparamSXPEnum.S13][i]);
                this.S14.Add(slist[SparamSXPEnum.S14][i]);
                this.S21.Add(slist[SparamSXPEnum.S21][i]);
                this.S22.Add(slist[SparamSXPEnum.S22][i]);
                this.S23.Add(slist[SparamSXPEnum.S23][i]);
                this.S24.Add(slist[SparamSXPEnum.S24][i]);
                this.S31.Add(slist[SparamSXPEnum.S31][i]);
                this.S32.Add(slist[SparamSXPEnum.S32][i]);
                this.S33.Add(slist[SparamSXPEnum.S33][i]);
                this.S34.Add(slist[SparamSXPEnum.S34][i]);
                this.S41.Add(slist[SparamSXPEnum.S41][i]);
                this.S42.Add(slist[SparamSXPEnum.S42][i]);
                this.S43.Add(slist[SparamSXPEnum.S43][i]);
                this.S44.Add(slist[SparamSXPEnum.S44][i]);
            }
        }

        /// <summary>
        /// Each property returns the stored list itself, so Add on it changes this object. The
        /// internal setter replaces the dictionary entry, leaving earlier references pointing at
        /// the old list.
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
        /// A missing key would throw on get, but every constructor adds S11 to S44 before any
        /// property is used.
        /// </summary>
        public List<DoubleComplex> S14
        {
            get
            {
                return this.list[SparamSXPEnum.S14];
            }
            internal set
            {
                list[SparamSXPEnum.S14] = value;
            }
        }

        public List<DoubleComplex> S41
        {
            get
            {
                return this.list[SparamSXPEnum.S41];
            }
            internal set
            {
                list[SparamSXPEnum.S41] = value;
            }
        }

        public List<DoubleComplex> S24
        {
            get
            {
                return this.list[SparamSXPEnum.S24];
            }
            internal set
            {
                list[SparamSXPEnum.S24] = value;
            }
        }

        public List<DoubleComplex> S42
        {
            get
            {
                return this.list[SparamSXPEnum.S42];
            }
            internal set
            {
                list[SparamSXPEnum.S42] = value;
            }
        }

        public List<DoubleComplex> S34
        {
            get
            {
                return this.list[SparamSXPEnum.S34];
            }
            internal set
            {
                list[SparamSXPEnum.S34] = value;
            }
        }

        public List<DoubleComplex> S43
        {
            get
            {
                return this.list[SparamSXPEnum.S43];
            }
            internal set
            {
                list[SparamSXPEnum.S43] = value;
            }
        }

        public List<DoubleComplex> S44
        {
            get
            {
                return this.list[SparamSXPEnum.S44];
            }
            internal set
            {
                list[SparamSXPEnum.S44] = value;
            }
        }

        /// <summary>
        /// multiplier scales each stored frequency on output, and cnvmode picks how
        /// ConvertSParamOut turns each value into the two numbers written, in the same row order
        /// LoadFile reads.
        /// </summary>
        protected override void writeValues(StreamWriter sw, double multiplier, ConvMode cnvmode)
        {
            for (int i = 0; i < NumPoints; i++) {
                // Each point is written as four lines of four pairs, row by row.
                sw.Write(string.Format(CultureInfo.InvariantCulture, "{0,0:F12}", multiplier * FreqList[i]));
                // Only the first line of a point carries the frequency, so a point is 1 + 4 rows ×
                // 4 pairs × 2 = 33 numbers, the token count LoadFile requires.
                DoubleComplex dsx11 = ConvertSParamOut(cnvmode, S11[i]);
                sw.Write(formfloat(dsx11.Real));
                sw.Write(formfloat(dsx11.Imag));
                DoubleComplex dsx12 = ConvertSParamOut(cnvmode, S12[i]);
                sw.Write(formfloat(dsx12.Real));
                sw.Write(formfloat(dsx12.Imag));
                DoubleComplex dsx13 = ConvertSParamOut(cnvmode, S13[i]);
                sw.Write(formfloat(dsx13.Real));
                sw.Write(formfloat(dsx13.Imag));
                DoubleComplex dsx14 = ConvertSParamOut(cnvmode, S14[i]);
                sw.Write(formfloat(dsx14.Real));
                // WriteLine after the fourth pair of each row ends that line, giving four lines
                // per point.
                sw.WriteLine(formfloat(dsx14.Imag));
                DoubleComplex dsx21 = ConvertSParamOut(cnvmode, S21[i]);
                sw.Write(formfloat(dsx21.Real));
                sw.Write(formfloat(dsx21.Imag));
                DoubleComplex dsx22 = ConvertSParamOut(cnvmode, S22[i]);
                sw.Write(formfloat(dsx22.Real));
                sw.Write(formfloat(dsx22.Imag));
                DoubleComplex dsx23 = ConvertSParamOut(cnvmode, S23[i]);
                sw.Write(formfloat(dsx23.Real));
                sw.Write(formfloat(dsx23.Imag));
                DoubleComplex dsx24 = ConvertSParamOut(cnvmode, S24[i]);
                sw.Write(formfloat(dsx24.Real));
                sw.WriteLine(formfloat(dsx24.Imag));
                DoubleComplex dsx31 = ConvertSParamOut(cnvmode, S31[i]);
                sw.Write(formfloat(dsx31.Real));
                sw.Write(formfloat(dsx31.Imag));
                DoubleComplex dsx32 = ConvertSParamOut(cnvmode, S32[i]);
                sw.Write(formfloat(dsx32.Real));
                sw.Write(formfloat(dsx32.Imag));
                DoubleComplex dsx33 = ConvertSParamOut(cnvmode, S33[i]);
                sw.Write(formfloat(dsx33.Real));
                sw.Write(formfloat(dsx33.Imag));
                DoubleComplex dsx34 = ConvertSParamOut(cnvmode, S34[i]);
                sw.Write(formfloat(dsx34.Real));
                sw.WriteLine(formfloat(dsx34.Imag));
                DoubleComplex dsx41 = ConvertSParamOut(cnvmode, S41[i]);
                sw.Write(formfloat(dsx41.Real));
                sw.Write(formfloat(dsx41.Imag));
                DoubleComplex dsx42 = ConvertSParamOut(cnvmode, S42[i]);
                sw.Write(formfloat(dsx42.Real));
                sw.Write(formfloat(dsx42.Imag));
                DoubleComplex dsx43 = ConvertSParamOut(cnvmode, S43[i]);
                sw.Write(formfloat(dsx43.Real));
                sw.Write(formfloat(dsx43.Imag));
                DoubleComplex dsx44 = ConvertSParamOut(cnvmode, S44[i]);
                sw.Write(formfloat(dsx44.Real));
                sw.WriteLine(formfloat(dsx44.Imag));
            }
        }

        //reading line from the file and crunch it
        //then return it with a leading space
        private string ReadLine(StreamReader reader)
        {
            //reading line from the file
            string rline = reader.ReadLine();
            // At end of file the read returns null, so Trim throws and the constructor reports the
            // record as corrupted; blank or comment lines inside a record are taken as data.
            rline = rline.Trim().ToUpper();
            rline = CrunchLine(rline);

            // The leading space separates this line's first token from the previous line's last
            // token once they are joined.
            return (" " + rline);
        }

        /// <summary>
        /// Read 4-Port data in four lines
        /// </summary>
        /// <param name="filename">file that contains Ts data</param>
        /// <param name="numstrings">current line</param>
        /// <returns></returns>
        public override int LoadFile(string filename, ref int numstrings)
        {
            // Counts complete four-line records; this becomes NumPoints.
            int linecount = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                bool lastline = false;
                String sep = " ";
                char[] sepSplitter = sep.ToCharArray();
                String[] tsoks = null;
                String cline = null;
                // Before any option line, frequencies are read as GHz and values as MagPhase.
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
                    // Upper-casing makes unit and format keywords case-insensitive, and trimming
                    // lets the first-character tests classify indented lines correctly.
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
                        // Replacing '#' with a space leaves a leading space, so token 0 is empty,
                        // token 1 is the unit, token 2 the parameter type (not read) and token 3
                        // the format; fewer than four tokens throws an index error. Example: "# HZ
                        // S DB R 50" gives a multiplier of 1 and LogMagPhase.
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
                        // DB selects LogMagPhase, MA selects MagPhase and RI selects RealImag; a
                        // later option line changes the unit and format for the records after it.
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
                        // Read 4-Port data in four lines
                        ++linecount;

                        // The record is this line plus the next three, each added with a leading
                        // space, then crunched once and split.
                        cline += this.ReadLine(reader);
                        cline += this.ReadLine(reader);
                        cline += this.ReadLine(reader);
                        cline = CrunchLine(cline);
                        tsoks = cline.Split(sepSplitter);

                        // Sixteen value pairs plus the frequency make 33 tokens; a short or long
                        // record aborts the whole load.
                        if (tsoks.Length != 33)
                            throw new Exception("");
                        // Example: under "# GHZ S RI R 50", a record starting "1.5" stores 1.5e9
                        // Hz.
                        this.FreqList.Add(freqmultiplier *
                                    Convert.ToDouble(tsoks[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                        // S(r,c) takes token 1 + 2×(4(r−1)+(c−1)) and the one after it, so S23
                        // uses tokens 13 and 14 and S44 uses 31 and 32.
                        this.S11.Add(ConvertSParam(cnvmode, tsoks[1], tsoks[2]));
                        this.S12.Add(ConvertSParam(cnvmode, tsoks[3], tsoks[4]));
                        this.S13.Add(ConvertSParam(cnvmode, tsoks[5], tsoks[6]));
                        this.S14.Add(ConvertSParam(cnvmode, tsoks[7], tsoks[8]));
                        this.S21.Add(ConvertSParam(cnvmode, tsoks[9], tsoks[10]));
                        this.S22.Add(ConvertSParam(cnvmode, tsoks[11], tsoks[12]));
                        this.S23.Add(ConvertSParam(cnvmode, tsoks[13], tsoks[14]));
                        this.S24.Add(ConvertSParam(cnvmode, tsoks[15], tsoks[16]));
                        this.S31.Add(ConvertSParam(cnvmode, tsoks[17], tsoks[18]));
                        this.S32.Add(ConvertSParam(cnvmode, tsoks[19], tsoks[20]));
                        this.S33.Add(ConvertSParam(cnvmode, tsoks[21], tsoks[22]));
                        this.S34.Add(ConvertSParam(cnvmode, tsoks[23], tsoks[24]));
                        this.S41.Add(ConvertSParam(cnvmode, tsoks[25], tsoks[26]));
                        this.S42.Add(ConvertSParam(cnvmode, tsoks[27], tsoks[28]));
                        this.S43.Add(ConvertSParam(cnvmode, tsoks[29], tsoks[30]));
                        this.S44.Add(ConvertSParam(cnvmode, tsoks[31], tsoks[32]));
                    }
                    // Incremented once per pass, so a four-line record adds one, not four; this is
                    // the count the constructor prints on failure.
                    numstrings++;
                }
            }
            return (linecount);
        }

    }
}
