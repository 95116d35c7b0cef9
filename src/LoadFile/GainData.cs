/*
 * Reads a gain trace from a text file into two parallel lists, frequency in hertz and linear gain,
 * and keeps the number of data rows in Numpoints. The constructor checks that the file exists and
 * has a .txt name, then calls LoadTXTFile. LoadTXTFile reads line by line, uses CrunchLine to
 * collapse whitespace before splitting, and uses ConvertSParam to turn each dB value into a linear
 * ratio. It also advances a shared ref line counter, which the constructor uses to name the
 * failing line when it rewraps parse errors as plain Exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CenterSpace.NMath.Core;

namespace LoadFile
{
    /// <summary>
    /// Hold the file content of the gain data.
    /// </summary>
    public class GainData : IGainTXTData
    {
         #region Class Constants
        /// <summary>
        /// Dividing a dB value by 20 before raising 10 to it gives an amplitude ratio, so 20 dB
        /// becomes 10 and 6 dB becomes about 2.
        /// </summary>
        const int EXPONENT_DIVIDER_20 = 20;
        const int LOG_BASE = 10;
        #endregion

        #region private variables
        /// <summary>
        /// Count of data rows, set from LoadTXTFile's return value; once construction succeeds it
        /// is at least 2.
        /// </summary>
        private int numpoints;
        /// <summary>
        /// Frequencies in hertz, index-aligned with gainList: entry i of each list comes from the
        /// same data row.
        /// </summary>
        private List<double> freqlist;
        private List<double> gainList;
        #endregion

        #region Properties

        public int Numpoints
        {
            set
            {
                numpoints = value;
            }
            get
            {
                return numpoints;
            }
        }

        /// <summary>
        /// The getters hand out the stored lists themselves, so changes a caller makes to them
        /// change this object.
        /// </summary>
        public List<double> Freqlist
        {
            set
            {
                freqlist = value;
            }
            get
            {
                return freqlist;
            }
        }

        public List<double> GainList
        {
            set
            {
                gainList = value;
            }
            get
            {
                return gainList;
            }
        }
        #endregion

        #region Consructor
        /// <summary>
        /// Initialize gain data from a .txt gain file.
        /// </summary>
        /// <param name="filename">name of file</param>
        public GainData(string filename)
        {
            // Passed by ref into LoadTXTFile as numstrings, so when an exception escapes it holds
            // the count of file lines fully processed; ++linecount then gives the 1-based number
            // of the line that failed.
            int linecount = 0;
            if (System.IO.File.Exists(filename))
            {
                // Both lists must exist before loading because LoadTXTFile appends to them through
                // Freqlist and GainList.
                this.freqlist = new List<double>();
                this.GainList = new List<double>();

                try
                {
                    // Only a filename ending in ".txt", in any case, is accepted.
                    if (filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)) //Text file
                    {
                        this.Numpoints = LoadTXTFile(filename, ref linecount);
                        // A file with zero or one data row is rejected, so a loaded curve always
                        // has at least two points.
                        if (Numpoints <= 1)
                        {
                            throw new FileLoadException("Insufficient data.");
                        }
                    }
                    else
                    {
                        throw new FileLoadException("wrong file type selected.");
                    }
                }
                catch (InvalidOperationException)
                {
                    throw
                        (new Exception("Data is invalid at line " + (++linecount) + "."));
                }
                catch (FileLoadException ex)
                {
                    // FileLoadException messages (empty file, missing B2/1, non-LOGMAG trace, too
                    // few points, wrong extension) are passed on without a line number.
                    throw
                        (new Exception(ex.Message));
                }
                catch (FormatException fex)
                {
                    throw
                       (new Exception(fex.Message + " at line " + (++linecount) + "."));
                }
                catch
                {
                    // Everything else ends up here with no line number, such as an unknown
                    // frequency unit (a plain Exception) or a data or PNT line with too few tokens
                    // (an index error).
                    throw
                        (new Exception("File format/data not valid."));
                }
            }
            else
                throw (new Exception("File " + filename + " not found."));
        }
        #endregion

        #region Load File

        /// <summary>
        /// Load the txt gain file.
        /// </summary>
        /// <param name="filename">contains the path of the file</param>
        /// <param name="numstrings">current line </param>
        /// <returns>linecount</returns>
        private int LoadTXTFile(string filename, ref int numstrings)
        {
            // Counts data rows only and becomes the return value, while numstrings counts every
            // line read.
            int linecount = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                bool lastline = false;
                String sep = " ";
                char[] sepSplitter = sep.ToCharArray();
                String[] tsoks = null;
                String cline = null;
                // Frequencies default to GHz and the gain format to LogMag until a PNT line says
                // otherwise.
                double freqmultiplier = 1E09;
                GainConvMode cnvmode = GainConvMode.LogMag;
                bool formatChecker = false;  //no points for format reading.

                //Read title.
                cline = reader.ReadLine();
                // The first line is taken as a title and never parsed; a file with no lines at all
                // is reported as a FileLoadException.
                if (cline == null)
                {
                    lastline = true;
                    throw new FileLoadException("Empty File.");
                }
                numstrings++;

                while (!lastline)
                {
                    cline = reader.ReadLine();
                    if (cline == null)
                    {
                        lastline = true;
                    }
                    else
                    {
                        // Trimming and upper-casing here is why every keyword below is compared in
                        // capitals, so "pnt freq1.ghz logmag1" is accepted too.
                        cline = cline.Trim().ToUpper();
                        if (cline == "")
                            ; // Blank line
                        else if (cline[0] == '!') //header
                        {
                            cline = CrunchLine(cline);
                            tsoks = cline.Split(sepSplitter);

                            // Once a !PARAMETER: line names B2/1, formatChecker stays true and
                            // later !PARAMETER: lines are not rechecked; a file with no such line
                            // is not checked at all.
                            if (tsoks[0].Equals("!PARAMETER:"))
                            {
                                if (tsoks.Length > 1 && tsoks[1].Equals("B2/1"))
                                {
                                    formatChecker = true;
                                }

                                if (!formatChecker)
                                    throw new FileLoadException("B2/1 is required in Trace 1.");
                            }
                        }
                        else if (cline[0] == ';') //border
                            ; // Comments line start with a ; 
                        else
                        {
                            cline = CrunchLine(cline);
                            tsoks = cline.Split(sepSplitter);
                            // A PNT line is the column header: token 1 picks the frequency unit
                            // and token 2 must be LOGMAG1. For example, "PNT FREQ1.MHZ LOGMAG1"
                            // sets the multiplier to 1e6.
                            if (tsoks[0].Equals("PNT"))
                            {
                                cline = tsoks[1];
                                if (cline == "FREQ1.HZ")
                                    freqmultiplier = 1.0;
                                else if (cline == "FREQ1.KHZ")
                                    freqmultiplier = 1.0E03;
                                else if (cline == "FREQ1.MHZ")
                                    freqmultiplier = 1.0E06;
                                else if (cline == "FREQ1.GHZ")
                                    freqmultiplier = 1.0E09;
                                else
                                    throw new Exception("");
                                cline = tsoks[2];
                                if (cline == "LOGMAG1")
                                    cnvmode = GainConvMode.LogMag;
                                else //other format except LOGMAG.
                                    throw new FileLoadException("Data is required to be in LOGMAG format in Trace 1.");
                            }
                            else
                            {
                                // Read frequency and gain in one line
                                ++linecount;
                                // Example: after "PNT FREQ1.GHZ LOGMAG1", the row "1 2.5 3" adds
                                // 2.5e9 Hz and 10^(3/20), about 1.413. Only a FormatException is
                                // renamed here; a row with fewer than three tokens throws an index
                                // error that falls to the constructor's catch-all.
                                try
                                {
                                    // Data rows are point index, frequency and dB gain, so token 0
                                    // is ignored. Parsing uses the invariant culture, like the
                                    // S-parameter readers.
                                    this.Freqlist.Add(freqmultiplier *
                                                Convert.ToDouble(tsoks[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                                    this.GainList.Add(ConvertSParam(cnvmode, tsoks[2]));
                                }
                                catch (FormatException)
                                {
                                    throw new FormatException("File is corrupted.");
                                }
                            }
                        }
                        // Counts every non-null line after the title, including blank, comment and
                        // header lines, so the constructor's line numbers match the file.
                        numstrings++;
                    }
                }
            }
            return (linecount);
        }

        /// <summary>
        /// Crunches a data line of white space
        /// </summary>
        /// <param name="inputline">line from file to be crunched</param>
        /// <returns>crunched data line</returns>
        private string CrunchLine(string inputline)
        {
            // Tabs become spaces first, so that Split on a single space sees one separator between
            // tokens.
            inputline = inputline.Replace('\t', ' ');
            StringBuilder tsb = new StringBuilder(inputline);

            int len, oldLen = 0;
            // Each Replace pass only shortens runs of spaces, so the loop repeats until the length
            // stops changing. Example: "A   B" (three spaces) becomes "A  B", then "A B", and an
            // unchanged pass ends the loop.
            while ((len = tsb.Length) != oldLen)
            {
                oldLen = len;

                tsb.Replace("  ", " ");
            }
            return tsb.ToString();
        }

        /// <summary>
        /// Generate a linear gain value from data string
        /// </summary>
        /// <param name="convmode">Given conversion mode</param>
        /// <param name="sx">gain string</param>
        /// <returns>The linear gain value</returns>
        private double ConvertSParam(GainConvMode convmode, string sx)
        {
            double convresult = 0;
            
            // Parsing with the invariant culture makes "." the decimal mark whatever the machine's
            // locale; a bad number throws FormatException, which LoadTXTFile renames.
            double val = Convert.ToDouble(sx, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

            switch (convmode)
            {
                // Example: -6 dB gives 10^(-0.3), about 0.501.
                case GainConvMode.LogMag:  // Convert from dB to magnitued
                    convresult = NMathFunctions.Pow(10, val / EXPONENT_DIVIDER_20); 
                    break;
                case GainConvMode.RealImag:
                    break;
                case GainConvMode.MagPhase:
                    break;
                case GainConvMode.LogMagPhase:
                    break;
            }
            return convresult;
        }
        #endregion
    }



}
