/*
 * Writes sweep results to a delimited text file, using a comma or a tab depending on the requested
 * TextFileType. All three save methods produce the same layout: a comment line with the
 * application name, a comment line with the current time, padded DELIMITER and PLOTTYPE header
 * lines, a column heading line, then one numbered row per data point. The delimiter is held in the
 * shared tabchar field. Each save overwrites that field before writing, so it keeps the value from
 * the most recent call. padright supplies the header padding.
 */
namespace FileOperations
{
    using SweepController;
    using System;
    using System.IO;

    public class SaveUncertaintyDataToFile
    {
        /// <summary>
        /// Field separator for every line written. Each save resets it at the start, to a comma for
        /// CSV and to a tab for any other file type.
        /// </summary>
        private string tabchar = "\t";
        /// <summary>
        /// Prefix that marks the four header lines before the column headings as comments.
        /// </summary>
        private string commentTag = "!";
        private string applicationName = "Noise Figure Uncertainty Calculator";

        /// <summary>
        /// The row count comes from FrequencyDataList, so the upper uncertainty, noise figure and
        /// lower uncertainty lists need at least as many entries or indexing them throws. An empty
        /// list yields a file with headers only.
        /// </summary>
        public void SaveUncertaintyDataForFrequencySweep(string fileName, UncertaintyForFrequnecyStruct uncertaintyDataStruct, TextFileType fileType)
        {
            string savedNewLine;
            string field = "";
            string line = "";
            int count = uncertaintyDataStruct.FrequencyDataList.Count;
            string delimiterName = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                delimiterName = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                delimiterName = "TAB";
            }
            // FileMode.Create replaces any existing file, and FileShare.None keeps other openers
            // out until the using block closes the stream.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    savedNewLine = writer.NewLine;
                    // Every line, headers and rows alike, ends with the platform newline.
                    writer.NewLine = Environment.NewLine;
                    field = this.commentTag + this.applicationName;
                    writer.WriteLine(field);
                    DateTime now = DateTime.Now;
                    field = now.ToString();
                    // The timestamp uses the current culture's default DateTime format, with each
                    // space replaced by a dot so the line contains no spaces.
                    writer.WriteLine(this.commentTag + field.Replace(' ', '.'));
                    string headerLine = this.commentTag + "DELIMITER:";
                    // Labels are padded to 14 characters and values to 18 so the header
                    // fields line up. Longer text is never cut.
                    headerLine = this.padright(14, headerLine);
                    field = delimiterName;
                    field = this.padright(18, field);
                    // Worked example: "!DELIMITER:" is 11 characters, so three spaces bring it to
                    // 14. The delimiter follows, then "TAB" padded with 15 spaces.
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    headerLine = this.commentTag + "PLOTTYPE:";
                    headerLine = this.padright(14, headerLine);
                    field = "NF Uncertainty vs. Frequency";
                    // The plot type text is 28 characters, already past 18, so it is written
                    // without padding.
                    field = this.padright(18, field);
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    line = "";
                    string pointColumn = "PNT";
                    field = "FREQ.GHZ";
                    string upperHeading = "Upper Unc.dB";
                    string lowerHeading = "Lower Unc.dB";
                    string noiseFigureHeading = "Noise Figure.dB";
                    // The column order here (point, frequency, upper, noise figure, lower) must
                    // match the order in which the loop writes the values.
                    line = pointColumn + this.tabchar + field + this.tabchar + upperHeading + this.tabchar + noiseFigureHeading + this.tabchar + lowerHeading;
                    pointColumn = "";
                    writer.WriteLine(line);
                    for (int i = 0; i < count; i++)
                    {
                        line = "";
                        // Point numbers are one-based: index 0 is written as 1.
                        pointColumn = (i + 1).ToString();
                        pointColumn = pointColumn.Trim();
                        // Alignment 0 adds no padding and F9 fixes nine decimals, so 1.5 becomes
                        // 1.500000000. The decimal separator follows the current culture.
                        field = string.Format("{0,0:F9}", uncertaintyDataStruct.FrequencyDataList[i]);
                        string values = string.Format("{0,0:F4}", uncertaintyDataStruct.UpperUncertaintyDataList[i]);
                        string noiseFigure = string.Format("{0,0:F4}", uncertaintyDataStruct.NoiseFigureDataList[i]);
                        string lowerUncertainty = string.Format("{0,0:F4}", uncertaintyDataStruct.LowerUncertaintyDataList[i]);
                        // Values are joined in the same upper, noise figure, lower order as the
                        // headings.
                        values = values + this.tabchar + noiseFigure + this.tabchar + lowerUncertainty;
                        line = line + pointColumn + this.tabchar + field + this.tabchar + values;
                        pointColumn = "";
                        writer.WriteLine(line);
                    }
                    writer.NewLine = savedNewLine;
                }
            }
        }

        /// <summary>
        /// Uses the same layout as the frequency sweep save, but the first data column is gain and
        /// the row count comes from GainDataList. The upper uncertainty, noise figure and lower
        /// uncertainty lists need at least that many entries.
        /// </summary>
        public void SaveUncertaintyDataForGainSweep(string fileName, UncertaintyForGainStruct uncertaintyDataStruct, TextFileType fileType)
        {
            string savedNewLine;
            string field = "";
            string line = "";
            int count = uncertaintyDataStruct.GainDataList.Count;
            string delimiterName = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                delimiterName = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                delimiterName = "TAB";
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    savedNewLine = writer.NewLine;
                    writer.NewLine = Environment.NewLine;
                    field = this.commentTag + this.applicationName;
                    writer.WriteLine(field);
                    DateTime now = DateTime.Now;
                    field = now.ToString();
                    writer.WriteLine(this.commentTag + field.Replace(' ', '.'));
                    string headerLine = this.commentTag + "DELIMITER:";
                    headerLine = this.padright(14, headerLine);
                    field = delimiterName;
                    field = this.padright(18, field);
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    headerLine = this.commentTag + "PLOTTYPE:";
                    headerLine = this.padright(14, headerLine);
                    // At 23 characters this text also exceeds the 18-character pad and is written
                    // as is.
                    field = "NF Uncertainty vs. Gain";
                    field = this.padright(18, field);
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    line = "";
                    string pointColumn = "PNT";
                    field = "Gain.dB";
                    string upperHeading = "Upper Unc.dB";
                    string lowerHeading = "Lower Unc.dB";
                    string noiseFigureHeading = "Noise Figure.dB";
                    line = pointColumn + this.tabchar + field + this.tabchar + upperHeading + this.tabchar + noiseFigureHeading + this.tabchar + lowerHeading;
                    pointColumn = "";
                    writer.WriteLine(line);
                    for (int i = 0; i < count; i++)
                    {
                        line = "";
                        pointColumn = (i + 1).ToString();
                        pointColumn = pointColumn.Trim();
                        // Gain is written with six decimals, so 12.5 becomes 12.500000.
                        field = string.Format("{0,0:F6}", uncertaintyDataStruct.GainDataList[i]);
                        string values = string.Format("{0,0:F4}", uncertaintyDataStruct.UpperUncertaintyDataList[i]);
                        string noiseFigure = string.Format("{0,0:F4}", uncertaintyDataStruct.NoiseFigureDataList[i]);
                        string lowerUncertainty = string.Format("{0,0:F4}", uncertaintyDataStruct.LowerUncertaintyDataList[i]);
                        values = values + this.tabchar + noiseFigure + this.tabchar + lowerUncertainty;
                        line = line + pointColumn + this.tabchar + field + this.tabchar + values;
                        pointColumn = "";
                        writer.WriteLine(line);
                    }
                    writer.NewLine = savedNewLine;
                }
            }
        }

        /// <summary>
        /// Writes only the point, frequency and gain columns. Rows are counted from
        /// FrequnecyDataList, so GainDataList must be at least as long.
        /// </summary>
        public void SaveReceiverGainDataForFrequencySweep(string fileName, GainForFrequnecyStruct receiverGainDataStruct, TextFileType fileType)
        {
            string savedNewLine;
            string field = "";
            string line = "";
            int count = receiverGainDataStruct.FrequnecyDataList.Count;
            string delimiterName = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                delimiterName = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                delimiterName = "TAB";
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    savedNewLine = writer.NewLine;
                    writer.NewLine = Environment.NewLine;
                    field = this.commentTag + this.applicationName;
                    writer.WriteLine(field);
                    DateTime now = DateTime.Now;
                    field = now.ToString();
                    writer.WriteLine(this.commentTag + field.Replace(' ', '.'));
                    string headerLine = this.commentTag + "DELIMITER:";
                    headerLine = this.padright(14, headerLine);
                    field = delimiterName;
                    field = this.padright(18, field);
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    headerLine = this.commentTag + "PLOTTYPE:";
                    headerLine = this.padright(14, headerLine);
                    field = "Receiver Gain vs. Frequency";
                    field = this.padright(18, field);
                    headerLine = headerLine + this.tabchar + field;
                    writer.WriteLine(headerLine);
                    line = "";
                    string pointColumn = "PNT";
                    field = "FREQ.GHZ";
                    string gainHeading = "Receiver Gain.dB";
                    line = pointColumn + this.tabchar + field + this.tabchar + gainHeading;
                    pointColumn = "";
                    writer.WriteLine(line);
                    for (int i = 0; i < count; i++)
                    {
                        line = "";
                        pointColumn = (i + 1).ToString();
                        pointColumn = pointColumn.Trim();
                        // The interpolated F9 and F4 formats produce the same text as the
                        // string.Format calls in the other methods, still using the current
                        // culture.
                        field = $"{receiverGainDataStruct.FrequnecyDataList[i]:F9}";
                        string gain = $"{receiverGainDataStruct.GainDataList[i]:F4}";
                        line = line + pointColumn + this.tabchar + field + this.tabchar + gain;
                        pointColumn = "";
                        writer.WriteLine(line);
                    }
                    writer.NewLine = savedNewLine;
                }
            }
        }

        /// <summary>
        /// Appends spaces until the string is pad characters long, and returns strings of pad
        /// length or longer unchanged. The loop tests i against pad before incrementing it. For an
        /// 11-character string and pad 14, i takes the values 11, 12 and 13, appending a space each
        /// time, then the test fails at 14.
        /// </summary>
        public string padright(int pad, string unpad)
        {
            for (int i = unpad.Length; i++ < pad; unpad = unpad + ' ')
            {
            }
            return unpad;
        }
    }
}
