using CenterSpace.NMath.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LoadFile
{
    /// <summary>
    /// Base for Touchstone data held in a dictionary keyed by S-parameter. Subclasses can override
    /// LoadFile and writeValues.
    /// </summary>
    abstract class MTSXPData : IMTSXPData
    {
        /// <summary>
        /// number of data points
        /// </summary>
        protected int numpoints;

        /// <summary>
        /// list of frequencies 
        /// </summary>
        protected List<double> freqlist;
        /// <summary>
        /// Holds one list per SparamSXPEnum key. The S11 to S22 properties index into it and throw
        /// if a key is missing.
        /// </summary>
        protected IDictionary<SparamSXPEnum, List<DoubleComplex>> list;

        protected double kPiD180 = Math.PI / 180;
        protected double k180DPi = 180 / Math.PI;
        protected double valTen = 10;
        protected double onedtwenty = 1 / 20.0;
        protected DoubleComplex zeroVal = new DoubleComplex(0.0, 0.0);
        protected double dzero = 0.0;
        protected double fzero = 0.0;

        /// <summary>
        /// count the number of points
        /// </summary>
        /// <returns></returns>
        public int NumPoints
        {

            get
            {
                return (numpoints);
            }

            set
            {
                numpoints = value;
            }
        }

        /// <summary>
        /// save the list of frequencies in the file
        /// </summary>
        /// <returns></returns>
        public List<double> FreqList
        {
            get
            {
                return (freqlist);
            }
        }

        /// <summary>
        /// S11 values per frequency
        /// </summary>
        public List<DoubleComplex> S11
        {
            get
            {
                return list[SparamSXPEnum.S11];
            }
            internal set
            {
                list[SparamSXPEnum.S11] = value;
            }
        }

        /// <summary>
        /// S12 values per frequency
        /// </summary>
        public List<DoubleComplex> S12
        {
            get
            {
                return (list[SparamSXPEnum.S12]);
            }
            internal set
            {
                list[SparamSXPEnum.S12] = value;
            }
        }

        /// <summary>
        /// S21 values per frequency
        /// </summary>
        public List<DoubleComplex> S21
        {
            get
            {
                return (list[SparamSXPEnum.S21]);
            }
            internal set
            {
                list[SparamSXPEnum.S21] = value;
            }
        }

        /// <summary>
        /// S22 values per frequency
        /// </summary>
        public List<DoubleComplex> S22
        {
            get
            {
                return (list[SparamSXPEnum.S22]);
            }
            internal set
            {
                list[SparamSXPEnum.S22] = value;
            }
        }

        /// <summary>
        /// Leaves freqlist and list null. A subclass using this constructor must assign both before
        /// any property is read.
        /// </summary>
        public MTSXPData()
        {

        }

        /// <summary>
        /// Constructor, open the file and attempt to load it
        /// </summary>
        /// <param name="filename"></param>
        public MTSXPData(string filename)
        {
            int numstrings = 0;
            //check to see if the file exists
            if (File.Exists(filename))
            {
                freqlist = new List<double>();
                // initialize the list as a dictionary
                // where soon other s-parameters can be added incrementally,
                // if needed
                //
                list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
                //
                list = new Dictionary<SparamSXPEnum, List<DoubleComplex>>();
                // Relies on the enum values S11 to S22 being contiguous, so every key gets an
                // empty list.
                for (SparamSXPEnum enu = SparamSXPEnum.S11; enu <= (SparamSXPEnum.S22); enu++)
                { list.Add(enu, new List<DoubleComplex>()); }
                //
                // Attempt to read in the data from the file
                // if the file is corrupt, we don't want to read in
                // any data
                try
                {
                    // Virtual call from the constructor, so an override runs before the subclass
                    // constructor body.
                    NumPoints = LoadFile(filename, ref numstrings);
                }
                catch
                {
                    throw new Exception("S2P file " + filename + " line " + (numstrings + 1).ToString() + " is corrupted");
                }
            }
            else
            {
                throw new Exception("File " + filename + " not found");
            }
        }


        /// <summary>
        /// attempt to load a data file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public virtual int LoadFile(string filename, ref int numstrings)
        {
            int tempCount = 0;

            using (StreamReader infile = new StreamReader(filename))
            {
                bool eof = false;
                string delimiter = " ";
                char[] delimitArr = delimiter.ToCharArray();
                string[] parsedline = null;
                string currentline = null;

                // scaling factor for frequency
                double unitFactor = 1e9;

                // format for the input and output files.
                ConvMode readmode = ConvMode.MagPhase;

                //
                // Loop until the end of the file is reached
                while (!eof)
                {
                    currentline = infile.ReadLine();

                    if (currentline == null)
                    {
                        eof = true;
                    }
                    else
                    {
                        //
                        // force all entries be uppercase
                        //
                        currentline = currentline.Trim().ToUpper();
                        //
                        // Scan the line for correct extension .s2p
                        // See touchstone format for details
                        // The default is GHz  Ma
                        //
                        if (currentline != "" && currentline[0] != '!')
                        {
                            // get all the required conversion factor
                            if (currentline[0] == '#')
                            {
                                // The leading space left after removing '#' puts the unit at index
                                // 1 and the format at index 3, as in the two-port loader.
                                currentline = currentline.Replace('#', ' ');
                                currentline = CrunchLine(currentline);
                                parsedline = currentline.Split(delimitArr);

                                //
                                // Check Frequency units
                                //
                                currentline = parsedline[1];
                                if (currentline == "HZ")
                                    unitFactor = 1;
                                else if (currentline == "KHZ")
                                    unitFactor = 1e3;
                                else if (currentline == "MHZ")
                                    unitFactor = 1e6;
                                else if (currentline == "GHZ")
                                    unitFactor = 1e9;
                                else
                                    throw new Exception("");

                                // check to see what format the parameters are in
                                currentline = parsedline[3];
                                if (currentline == "DB")
                                    readmode = ConvMode.LogMagPhase;
                                else if (currentline == "MA")
                                    readmode = ConvMode.MagPhase;
                                else if (currentline == "RI")
                                    readmode = ConvMode.RealImag;
                                else throw new Exception("");
                            }
                            else
                            {
                                // first read in the numbers to the data arrays
                                tempCount++;
                                currentline = CrunchLine(currentline);
                                //
                                parsedline = currentline.Split(delimitArr);
                                //
                                if (parsedline.Length != 9)
                                    throw new Exception("");
                                FreqList.Add(unitFactor * System.Convert.ToDouble(parsedline[0], CultureInfo.InvariantCulture.NumberFormat));
                                S11.Add(ConvertSParam(readmode, parsedline[1], parsedline[2]));
                                S21.Add(ConvertSParam(readmode, parsedline[3], parsedline[4]));
                                S12.Add(ConvertSParam(readmode, parsedline[5], parsedline[6]));
                                S22.Add(ConvertSParam(readmode, parsedline[7], parsedline[8]));
                            }
                        }

                        numstrings++;

                    }
                }
            }

            return tempCount;
        }

        /// <summary>
        /// Crunch related parameters to perform input conversion.
        /// </summary>
        /// <param name="inputline">Input String</param>
        /// <returns></returns>
        public string CrunchLine(string inputline)
        {
            StringBuilder sb;
            int strlen;
            int strlenold = 0;

            // replace tabs with spaces, quick but dirty way of doing this
            inputline = inputline.Replace('\t', ' ');
            // replace carriage returns with spaces
            inputline = inputline.Replace('\r', ' ');

            sb = new StringBuilder(inputline);

            // this functions removes all extraneous spaces from the line. It will leave
            // a single space between elements
            while ((strlen = sb.Length) != strlenold)
            {
                strlenold = strlen;
                sb.Replace("  ", " ");
            }

            return (sb.ToString());
        }

        /// <summary>
        /// Convert a pair of values in the given format to a complex value
        /// </summary>
        /// <param name="convmode"></param>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        /// <returns></returns>
        public DoubleComplex ConvertSParam(ConvMode convmode, string sx, string sy)
        {
            double sre = dzero;
            double sim = dzero;
            double spmag = dzero;
            double spang = dzero;

            // get the magnitudes of the variables
            try
            {
                spmag = Convert.ToDouble(sx, CultureInfo.InvariantCulture.NumberFormat);
                spang = Convert.ToDouble(sy, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (Exception)
            {
                // A field that is no number makes the file corrupted.
                throw;
            }

            switch (convmode)
            {
                case ConvMode.LogMagPhase:

                    // switch the mode to Mag/Phase
                    spmag = Math.Pow(valTen, (onedtwenty * spmag));
                    spang = spang * kPiD180;
                    
                    sre = spmag * Math.Cos(spang);
                    sim = spmag * Math.Sin(spang);
                    break;

                case ConvMode.MagPhase:

                    spang = spang * kPiD180;
                    
                    sre = spmag * Math.Cos(spang);
                    sim = spmag * Math.Sin(spang);
                    break;

                case ConvMode.RealImag:

                    sre = spmag;
                    sim = spang;
                    
                    break;
            }

            return (new DoubleComplex(sre, sim));
        }

        /// <summary>
        /// Write the data out to a file
        /// </summary>
        /// <param name="convmode"></param>
        /// <param name="filename"></param>
        public void  writesFile(int convmode, string filename)
        {

            using (StreamWriter outs = new StreamWriter(filename))
            {
                string strmode = "";
                double multiplier = 1e-9;
                ConvMode readmode = (ConvMode)convmode;

                outs.NewLine = Environment.NewLine;
                outs.WriteLine("! {0}", DateTime.Now.ToString());
                //
                //check the conversion mode
                //
                switch (readmode)
                {
                    case ConvMode.LogMagPhase:
                        strmode = "DB";
                        break;
                    case ConvMode.MagPhase:
                        strmode = "MA";
                        break;
                    case ConvMode.RealImag:
                        strmode = "RI";
                        break;
                }


                // write out the header line
                outs.WriteLine("# GHZ S {0} R 50.0", strmode);
                // The header declares GHZ, so multiplier converts stored Hz to GHz for every row.
                writeValues(outs, multiplier, readmode);
            }
        }

        /// <summary>
        /// Row layout is frequency followed by the pairs for S11, S21, S12 and S22, with the last
        /// pair ending the line.
        /// </summary>
        protected virtual void  writeValues(System.IO.StreamWriter sw, 
                                                    double multiplier, 
                                                    ConvMode cnvmode)
        {
            DoubleComplex tempc;
            //
            for (int count = 0; count < NumPoints; count++)
            {
                sw.Write(string.Format(CultureInfo.InvariantCulture, "{0,0:F12}", (multiplier * this.FreqList[count])));
                tempc = ConvertSParamOut(cnvmode, this.S11[count]);
                sw.Write(formfloat(tempc.Real));
                sw.Write(formfloat(tempc.Imag));

                tempc = ConvertSParamOut(cnvmode, this.S21[count]);
                sw.Write(formfloat(tempc.Real));
                sw.Write(formfloat(tempc.Imag));

                tempc = ConvertSParamOut(cnvmode, this.S12[count]);
                sw.Write(formfloat(tempc.Real));
                sw.Write(formfloat(tempc.Imag));

                tempc = ConvertSParamOut(cnvmode, this.S22[count]);
                sw.Write(formfloat(tempc.Real));
                sw.WriteLine(formfloat(tempc.Imag));
            }
        }

        /// <summary>
        /// Format first entry in Agilent file to be correct
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public string formfloat(double n)
        {
            string s = "";
            if (n < this.fzero)
            {
                s = string.Format(CultureInfo.InvariantCulture, " {0,0:E8}", n);
            }
            else
            {
                s = string.Format(CultureInfo.InvariantCulture, "  {0,0:E8}", n);
            }
            return (s);
        }

        /// <summary>
        /// convert the data format
        /// </summary>
        /// <param name="convmode"></param>
        /// <param name="rei"></param>
        /// <returns></returns>
        public DoubleComplex ConvertSParamOut(ConvMode convmode, DoubleComplex rei)
        {
            double spdbmag = this.dzero;
            double spang = this.dzero;

            double spreal;
            double spimag;

            spreal = rei.Real;
            spimag = rei.Imag;

            // Zero passes through unchanged, which avoids log10(0) in dB mode.
            if (rei.Real != fzero || rei.Imag != fzero)
            {
                switch (convmode)
                {
                    case ConvMode.LogMagPhase:
                        spdbmag = valTen * Math.Log10(spreal * spreal + spimag * spimag);
                        spang = k180DPi * Math.Atan2(spimag, spreal);
                        break;
                    case ConvMode.MagPhase:
                        spdbmag = Math.Sqrt(spreal * spreal + spimag * spimag);
                        spang = k180DPi * Math.Atan2(spimag, spreal);
                        break;
                    case ConvMode.RealImag:
                        spdbmag = spreal;
                        spang = spimag;
                        break;
                }
            }
            else
            {
                spdbmag = spreal;
                spang = spimag;
            }

            return (new DoubleComplex(spdbmag, spang));
        }

        /// <summary>
        /// Swap from 2 Port to Reverse 2 Port NF Data
        /// </summary>
        public void SwapS2PData()
        {
            List<DoubleComplex> tempVector = new List<DoubleComplex>(this.S11);
            S11 = this.S22;
            S22 = tempVector;

            tempVector = S12;
            S12 = S21;
            S21 = tempVector;
        }

        #region IMTSXPData Members


        /// <summary>
        /// Exposes the live dictionary, so changes made through it alter this object's data.
        /// </summary>
        public IDictionary<SparamSXPEnum, List<DoubleComplex>> SparamData
        {
            get { return list; }
        }

        #endregion
    }
}
