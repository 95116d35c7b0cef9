/*
 * Reads a whitespace-separated text trace of noise figure against frequency into two parallel
 * lists, with frequencies scaled to hertz. The constructor checks that the file exists and ends in
 * .txt, then calls LoadTXTFile, which walks the file line by line. LoadTXTFile skips blank and ';'
 * lines, checks '!PARAMETER:' lines, takes the frequency unit from a 'PNT' line and stores every
 * other line as a data row. CrunchLine normalises spacing before each split. A line counter is
 * shared by reference so the constructor can name the failing line when it rethrows every error as
 * a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

namespace LoadFile
{
    public class NoiseFigureData : INoiseFigureTXTData
    {
        private const int EXPONENT_DIVIDER_20 = 20;
        private const int LOG_BASE = 10;

        /// <summary>
        /// Number of data rows LoadTXTFile accepted.
        /// </summary>
        private int numpoints;        
        /// <summary>
        /// Frequencies in hertz; entry i pairs with entry i of nfList.
        /// </summary>
        private List<double> freqlist;
        private List<double> nfList;  

        public int Numpoints
        {
            get { return numpoints; }
            set { numpoints = value; }
        }
        public List<double> Freqlist
        {
            get { return freqlist; }
            set { freqlist = value; }
        }
        public List<double> NFList
        {
            get { return nfList; }
            set { nfList = value; }
        }

        public NoiseFigureData(string filename)
        {
            int currentdatastring;
            currentdatastring = 0;
            if (File.Exists(filename))
            {
                freqlist = new List<double>();
                NFList = new List<double>();
                try
                {
                    if (filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                    {
                        // At least two data rows are required; one or none is rejected.
                        this.Numpoints = this.LoadTXTFile(filename, ref currentdatastring);
                        if (this.Numpoints <= 1)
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
                    // Raised by LoadTXTFile when a noise figure value is not above zero.
                    throw new Exception("Data is invalid at line " + ++currentdatastring + ".");
                }
                catch (FileLoadException fileex)
                {
                    throw new Exception(fileex.Message);
                }
                catch (FormatException formex)
                {
                    // Raised when a number in a data row cannot be parsed.
                    throw new Exception(formex.Message + " at line " + ++currentdatastring + ".");
                }
                catch
                {
                    // Catches everything else, such as an unknown frequency unit or a row with too
                    // few fields to index.
                    throw new Exception("File format/data not valid.");
                }
            }
            else
            {
                throw new Exception("File " + filename + " not found.");
            }
        }

        /// <summary>
        /// Returns the count of data rows and appends each row to Freqlist and NFList; numstrings
        /// advances once per completed line.
        /// </summary>
        public int LoadTXTFile(string filename, ref int numstrings)
        {
            int actualnumpoints;
            bool donereading;
            string delimiter;
            char[] delimitedarray;
            string[] wordArray;
            string datastring;
            double freqmultiplier;
            bool hasNF;

            actualnumpoints = 0;
            using (StreamReader sr = new StreamReader(filename))
            {
                donereading = false;
                delimiter = " ";
                delimitedarray = delimiter.ToCharArray();
                wordArray = null;

                // With no PNT line before the data, frequencies are taken as gigahertz.
                freqmultiplier = 1000000000;
                datastring = null;

                hasNF = false;

                // The first line is consumed without being parsed; it only counts toward
                // numstrings.
                datastring = sr.ReadLine();
                if (datastring == null)
                {
                    donereading = true;
                    throw new FileLoadException("Empty File.");
                }
                numstrings++;
                while (donereading == false)
                {
                    datastring = sr.ReadLine();
                    if (datastring == null)
                    {
                        donereading = true;
                        continue;
                    }
                    // Upper-casing makes keyword matches such as PNT and FREQ1.KHZ
                    // case-insensitive.
                    datastring = datastring.Trim().ToUpper();
                    #region
                    if (datastring.Equals("")) { }
                    else if (datastring[0] == '!')
                    {
                        datastring = CrunchLine(datastring);
                        wordArray = datastring.Split(delimitedarray);
                        // hasNF stays true once set, so only the first PARAMETER line has to name
                        // NOISE FIGURE.
                        if (wordArray[0].Equals("!" + "PARAMETER" + ":"))
                        {
                            if ((wordArray.Length > 1) && wordArray[1].Equals("NOISE") && wordArray[2].Equals("FIGURE"))
                            {
                                hasNF = true;
                            }
                            if (hasNF == false)
                            {
                                throw new FileLoadException("Noise Figure is required in Trace 1.");
                            }
                        }
                    }
                    else if (datastring[0] == ';') { }
                    else
                    {
                        datastring = CrunchLine(datastring);
                        wordArray = datastring.Split(delimitedarray);
                        // A line such as 'PNT FREQ1.MHZ LOGMAG1' sets the multiplier to 1000000
                        // for the rows that follow.
                        if (wordArray[0].Equals("PNT"))
                        {
                            #region
                            datastring = wordArray[1];
                            if (datastring == "FREQ1.HZ")
                            {
                                freqmultiplier = 1;
                            }
                            else if (datastring == "FREQ1.KHZ")
                            {
                                freqmultiplier = 1000;
                            }
                            else if (datastring == "FREQ1.MHZ")
                            {
                                freqmultiplier = 1000000;
                            }
                            else if (datastring == "FREQ1.GHZ")
                            {
                                freqmultiplier = 1000000000;
                            }
                            else
                            {
                                // Ends up in the constructor's catch-all, reported as "File
                                // format/data not valid."
                                throw new Exception("");
                            }
                            datastring = wordArray[2];
                            if (datastring != "LOGMAG1")
                            {
                                throw new FileLoadException("Data is required to be in LOGMAG format in Trace 1.");
                            }
                            #endregion
                        }
                        else
                        {
                            // The count is returned only if every row parses, since any failure
                            // aborts the load.
                            actualnumpoints++;
                            try
                            {
                                // The first field of a data row is ignored; row '5 2.5 3.1' after
                                // a MHZ header stores 2500000 Hz and 3.1.
                                Freqlist.Add(freqmultiplier * Convert.ToDouble(wordArray[1], CultureInfo.InvariantCulture.NumberFormat));
                                // Invariant culture means '.' is the decimal separator whatever
                                // the machine locale. Zero or negative values, as in '1 2.0 -0.5',
                                // are rejected.
                                if (Convert.ToDouble(wordArray[2], CultureInfo.InvariantCulture.NumberFormat) > 0)
                                {
                                    NFList.Add(Convert.ToDouble(wordArray[2], CultureInfo.InvariantCulture.NumberFormat));
                                }
                                else
                                {
                                    throw new InvalidOperationException();
                                }
                            }
                            catch (FormatException) { throw new FormatException("File is corrupted."); }
                        }
                    }
                    // This counts the lines fully processed, starting from the first line. The
                    // constructor names the line after them in error messages.
                    numstrings++;
                    #endregion
                }
            }
            return actualnumpoints;
        }

        /// <summary>
        /// Turns tabs into spaces and collapses runs of spaces to one, so Split yields one entry
        /// per field.
        /// </summary>
        public string CrunchLine(string inputline)
        {
            int testnum;
            int currentlength;
            testnum = 0;
            inputline = inputline.Replace('\t', ' ');
            StringBuilder strBuild = new StringBuilder(inputline);
            // Each Replace pass only roughly halves a run, so it repeats until the length stops
            // changing: 'A   B' goes from 5 to 4 to 3 characters, then stops.
            while ((currentlength = strBuild.Length) != testnum)
            {
                testnum = currentlength;
                strBuild.Replace("  ", " ");
            }
            return strBuild.ToString();
        }
    }
}
