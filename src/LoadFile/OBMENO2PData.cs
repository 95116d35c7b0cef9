using System;
using System.IO;
using System.Text;
using CenterSpace.NMath.Core;
using System.Collections.Generic;
using System.Globalization;

namespace LoadFile
{
    /// <summary>
    /// In-memory two-port Touchstone data. Frequencies are stored in Hz and S-parameters as complex
    /// real/imaginary values, with all lists indexed by point.
    /// </summary>
    public class OBMENO2PData :IMTS2PData
    {
        /// <summary>
        /// number of data points
        /// </summary>
        private int numpoints;

        /// <summary>
        /// list of frequencies 
        /// </summary>
        private List<double> freqlist;
        private List<DoubleComplex> s11, s12, s21, s22;

        /// <summary>
        /// Degrees to radians: 90 degrees times this gives pi/2.
        /// </summary>
        private double kPiD180 = Math.PI / 180;
        private double k180DPi = 180 / Math.PI;
        private double valTen = 10;
        /// <summary>
        /// Used as 10^(dB/20): -20 dB gives a linear magnitude of 0.1.
        /// </summary>
        private double onedtwenty = 1 / 20.0;
        private DoubleComplex zeroVal = new DoubleComplex(0.0, 0.0);
        private double dzero = 0.0;
        private double fzero = 0.0;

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
                return (s11);
            }
        }

        /// <summary>
        /// S12 values per frequency
        /// </summary>
        public List<DoubleComplex> S12
        {
            get
            {
                return (s12);
            }
        }

        /// <summary>
        /// S21 values per frequency
        /// </summary>
        public List<DoubleComplex> S21
        {
            get
            {
                return (s21);
            }
        }

        /// <summary>
        /// S22 values per frequency
        /// </summary>
        public List<DoubleComplex> S22
        {
            get
            {
                return (s22);
            }
        }

        /// <summary>
        /// Constructor, open the file and attempt to load it
        /// </summary>
        /// <param name="filename"></param>
        public OBMENO2PData(string filename)
        {
            // Counts lines fully processed. It is captured by ref so the error message can report
            // where reading stopped.
            int numstrings = 0;
            //check to see if the file exists
            if (File.Exists(filename))
            {
                freqlist = new List<double>();
                s11 = new List<DoubleComplex>();
                s12 = new List<DoubleComplex>();
                s21 = new List<DoubleComplex>();
                s22 = new List<DoubleComplex>();
                //
                // Attempt to read in the data from the file
                // if the file is corrupt, we don't want to read in
                // any data
                try
                {
                    // NumPoints is set from the number of data lines read. The writer loops to
                    // NumPoints, so it must equal the length of each list.
                    NumPoints = LoadS2PFile(filename, ref numstrings);
                }
                catch
                {
                    // Any parse or format failure, including a short header or a bad number, is
                    // reported as this one exception. numstrings is the count of lines processed
                    // before the failing one, so the failing line is the next.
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
        public int LoadS2PFile(string filename, ref int numstrings)
        {
            // Number of data lines, excluding blank, comment and header lines.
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
                        if (currentline != "" && currentline[0] != '!' && currentline[0] != ';')
                        {
                            // get all the required conversion factor
                            if (currentline[0] == '#')
                            {
                                // Turning '#' into a space leaves a leading space, so Split yields
                                // an empty first token. Example: "# GHZ S MA R 50" becomes "",
                                // "GHZ", "S", "MA", "R", "50", so index 1 is the unit and index 3
                                // is the format.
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
                                parsedline = currentline.Split(delimitArr);
                                // A two-port data line needs exactly 9 fields: the frequency plus
                                // four value pairs.
                                if (parsedline.Length != 9)
                                    throw new Exception("");
                                FreqList.Add(unitFactor * System.Convert.ToDouble(parsedline[0], CultureInfo.InvariantCulture.NumberFormat));
                                // Touchstone two-port column order is S11, S21, S12, S22, so S21
                                // comes before S12 here.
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
        /// Collapses tabs and runs of spaces to single spaces so that Split on ' ' gives one token
        /// per field. It repeats until the length stops changing: four spaces become two, then one.
        /// </summary>
        public string CrunchLine(string inputline)
        {
            StringBuilder sb;
            int strlen;
            int strlenold = 0;

            // replace tabs with spaces, quick but dirty way of doing this
            inputline = inputline.Replace('\t', ' ');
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
            double sre = this.dzero;
            double sim = this.dzero;
            double spmag = this.dzero;
            double spang = this.dzero;

            // get the magnitudes of the variables
            spmag = Convert.ToDouble(sx, CultureInfo.InvariantCulture.NumberFormat);
            spang = Convert.ToDouble(sy, CultureInfo.InvariantCulture.NumberFormat);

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
        public void writes2pfile(int convmode, string filename)
        {

            using (StreamWriter outs = new StreamWriter(filename))
            {
                string strmode = "";
                DoubleComplex tempc;
                // Stored frequencies are in Hz. Scaling by 1e-9 matches the GHZ unit written in
                // the header.
                double multiplier = 1e-9;
                ConvMode readmode = (ConvMode)convmode;

                outs.NewLine = Environment.NewLine;
                // The timestamp line starts with '!', so the loader reads it as a comment.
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

                for (int count = 0; count < NumPoints; count++)
                {
                    // Columns are written in the same S11, S21, S12, S22 order the loader expects.
                    outs.Write(string.Format(CultureInfo.InvariantCulture, "{0,0:F12}", (multiplier * this.FreqList[count])));
                    tempc = ConvertSParamOut(readmode, this.S11[count]);
                    outs.Write(formfloat(tempc.Real));
                    outs.Write(formfloat(tempc.Imag));

                    tempc = ConvertSParamOut(readmode, this.S21[count]);
                    outs.Write(formfloat(tempc.Real));
                    outs.Write(formfloat(tempc.Imag));

                    tempc = ConvertSParamOut(readmode, this.S12[count]);
                    outs.Write(formfloat(tempc.Real));
                    outs.Write(formfloat(tempc.Imag));

                    tempc = ConvertSParamOut(readmode, this.S22[count]);
                    outs.Write(formfloat(tempc.Real));
                    outs.WriteLine(formfloat(tempc.Imag));
                }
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

            // Zero is passed through unchanged. In dB mode, log10 of a zero magnitude would
            // otherwise give negative infinity.
            if (rei.Real != fzero || rei.Imag != fzero)
            {
                switch (convmode)
                {
                    case ConvMode.LogMagPhase:
                        // 10*log10(|S|^2) equals 20*log10(|S|): a magnitude of 0.1 gives -20 dB.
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
            List<DoubleComplex> tempVector = new List<DoubleComplex>(this.s11);
            this.s11 = this.s22;
            this.s22 = tempVector;

            tempVector = this.s12;
            this.s12 = this.s21;
            this.s21 = tempVector;
        }
    }
}
