namespace FileOperations
{
    using SweepController;
    using System;
    using System.IO;

    /// <summary>
    /// Writes sweep results as delimited text. The file starts with header lines prefixed by '!':
    /// the application name, a timestamp, the delimiter and the plot type. A column heading row
    /// follows, then one row per point, numbered from 1.
    /// </summary>
    public class SaveUncertaintyDataToFile
    {
        /// <summary>
        /// Every save method overwrites this from its fileType before writing, so its initial value
        /// only matters before the first save.
        /// </summary>
        private string tabchar = "\t";
        private string commentTag = "!";
        private string applicationName = "Noise Figure Uncertainty Calculator";

        public void SaveUncertaintyDataForFrequencySweep(string fileName, UncertaintyForFrequnecyStruct uncertaintyDataStruct, TextFileType fileType)
        {
            string str11;
            string unpad = "";
            string str2 = "";
            // The row count comes from the frequency list. The uncertainty and noise-figure lists
            // must hold at least as many items, or indexing past their end throws.
            int count = uncertaintyDataStruct.FrequencyDataList.Count;
            string str6 = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                str6 = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                str6 = "TAB";
            }
            // FileMode.Create truncates an existing file. FileShare.None makes the open fail while
            // another handle holds the file. Any IO exception reaches the caller.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    str11 = writer.NewLine;
                    // Lines end with the platform newline, which is CRLF on Windows.
                    writer.NewLine = Environment.NewLine;
                    unpad = this.commentTag + this.applicationName;
                    writer.WriteLine(unpad);
                    DateTime now = DateTime.Now;
                    unpad = now.ToString();
                    // DateTime.ToString follows the current culture. Spaces become dots so the
                    // timestamp line holds no blanks.
                    writer.WriteLine(this.commentTag + unpad.Replace(' ', '.'));
                    string str5 = this.commentTag + "DELIMITER:";
                    // Labels are padded to 14 characters and values to 18 (0x12) so the header
                    // fields line up. Longer text is never cut.
                    str5 = this.padright(14, str5);
                    unpad = str6;
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str5 = this.commentTag + "PLOTTYPE:";
                    str5 = this.padright(14, str5);
                    unpad = "NF Uncertainty vs. Frequency";
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str2 = "";
                    string str7 = "PNT";
                    unpad = "FREQ.GHZ";
                    string str9 = "Upper Unc.dB";
                    string str8 = "Lower Unc.dB";
                    string str10 = "Noise Figure.dB";
                    // Column order is point, x value, upper, noise figure, lower. Each data row
                    // below must keep this order.
                    str2 = str7 + this.tabchar + unpad + this.tabchar + str9 + this.tabchar + str10 + this.tabchar + str8;
                    str7 = "";
                    writer.WriteLine(str2);
                    for (int i = 0; i < count; i++)
                    {
                        str2 = "";
                        int num3 = i + 1;
                        str7 = num3.ToString();
                        str7 = str7.Trim();
                        // Frequency is written with 9 decimals and dB values with 4. Alignment 0
                        // adds no padding. The decimal separator follows the current culture.
                        unpad = string.Format("{0,0:F9}", uncertaintyDataStruct.FrequencyDataList[i]);
                        string str4 = string.Format("{0,0:F4}", uncertaintyDataStruct.UpperUncertaintyDataList[i]);
                        string str3 = string.Format("{0,0:F4}", uncertaintyDataStruct.NoiseFigureDataList[i]);
                        string str = string.Format("{0,0:F4}", uncertaintyDataStruct.LowerUncertaintyDataList[i]);
                        str4 = str4 + this.tabchar + str3 + this.tabchar + str;
                        str2 = str2 + str7 + this.tabchar + unpad + this.tabchar + str4;
                        str7 = "";
                        writer.WriteLine(str2);
                    }
                    writer.NewLine = str11;
                }
            }
        }

        /// <summary>
        /// Uses the same layout as the frequency sweep, with gain in dB as the x column. The row
        /// count comes from GainDataList, so the other three lists must be at least as long.
        /// </summary>
        public void SaveUncertaintyDataForGainSweep(string fileName, UncertaintyForGainStruct uncertaintyDataStruct, TextFileType fileType)
        {
            string str11;
            string unpad = "";
            string str2 = "";
            int count = uncertaintyDataStruct.GainDataList.Count;
            string str6 = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                str6 = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                str6 = "TAB";
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    str11 = writer.NewLine;
                    writer.NewLine = Environment.NewLine;
                    unpad = this.commentTag + this.applicationName;
                    writer.WriteLine(unpad);
                    DateTime now = DateTime.Now;
                    unpad = now.ToString();
                    writer.WriteLine(this.commentTag + unpad.Replace(' ', '.'));
                    string str5 = this.commentTag + "DELIMITER:";
                    str5 = this.padright(14, str5);
                    unpad = str6;
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str5 = this.commentTag + "PLOTTYPE:";
                    str5 = this.padright(14, str5);
                    unpad = "NF Uncertainty vs. Gain";
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str2 = "";
                    string str7 = "PNT";
                    unpad = "Gain.dB";
                    string str9 = "Upper Unc.dB";
                    string str8 = "Lower Unc.dB";
                    string str10 = "Noise Figure.dB";
                    str2 = str7 + this.tabchar + unpad + this.tabchar + str9 + this.tabchar + str10 + this.tabchar + str8;
                    str7 = "";
                    writer.WriteLine(str2);
                    for (int i = 0; i < count; i++)
                    {
                        str2 = "";
                        int num3 = i + 1;
                        str7 = num3.ToString();
                        str7 = str7.Trim();
                        // Gain is written with 6 decimals, not the 9 used for frequency.
                        unpad = string.Format("{0,0:F6}", uncertaintyDataStruct.GainDataList[i]);
                        string str4 = string.Format("{0,0:F4}", uncertaintyDataStruct.UpperUncertaintyDataList[i]);
                        string str3 = string.Format("{0,0:F4}", uncertaintyDataStruct.NoiseFigureDataList[i]);
                        string str = string.Format("{0,0:F4}", uncertaintyDataStruct.LowerUncertaintyDataList[i]);
                        str4 = str4 + this.tabchar + str3 + this.tabchar + str;
                        str2 = str2 + str7 + this.tabchar + unpad + this.tabchar + str4;
                        str7 = "";
                        writer.WriteLine(str2);
                    }
                    writer.NewLine = str11;
                }
            }
        }

        /// <summary>
        /// Writes three columns only: point, frequency and receiver gain. The row count comes from
        /// FrequnecyDataList, so GainDataList must be at least as long.
        /// </summary>
        public void SaveReceiverGainDataForFrequencySweep(string fileName, GainForFrequnecyStruct receiverGainDataStruct, TextFileType fileType)
        {
            string str7;
            string unpad = "";
            string str2 = "";
            int count = receiverGainDataStruct.FrequnecyDataList.Count;
            string str6 = string.Empty;
            if (fileType == TextFileType.CSV)
            {
                this.tabchar = ",";
                str6 = "COMMA";
            }
            else
            {
                this.tabchar = "\t";
                str6 = "TAB";
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    str7 = writer.NewLine;
                    writer.NewLine = Environment.NewLine;
                    unpad = this.commentTag + this.applicationName;
                    writer.WriteLine(unpad);
                    DateTime now = DateTime.Now;
                    unpad = now.ToString();
                    writer.WriteLine(this.commentTag + unpad.Replace(' ', '.'));
                    string str5 = this.commentTag + "DELIMITER:";
                    str5 = this.padright(14, str5);
                    unpad = str6;
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str5 = this.commentTag + "PLOTTYPE:";
                    str5 = this.padright(14, str5);
                    unpad = "Receiver Gain vs. Frequency";
                    unpad = this.padright(0x12, unpad);
                    str5 = str5 + this.tabchar + unpad;
                    writer.WriteLine(str5);
                    str2 = "";
                    string str3 = "PNT";
                    unpad = "FREQ.GHZ";
                    string str4 = "Receiver Gain.dB";
                    str2 = str3 + this.tabchar + unpad + this.tabchar + str4;
                    str3 = "";
                    writer.WriteLine(str2);
                    for (int i = 0; i < count; i++)
                    {
                        str2 = "";
                        int num3 = i + 1;
                        str3 = num3.ToString();
                        str3 = str3.Trim();
                        // Uses the same F9 and F4 formats as the string.Format calls above.
                        unpad = $"{receiverGainDataStruct.FrequnecyDataList[i]:F9}";
                        string str = $"{receiverGainDataStruct.GainDataList[i]:F4}";
                        str2 = str2 + str3 + this.tabchar + unpad + this.tabchar + str;
                        str3 = "";
                        writer.WriteLine(str2);
                    }
                    writer.NewLine = str7;
                }
            }
        }

        /// <summary>
        /// Appends spaces until the text is pad characters long. Text already at or past pad comes
        /// back unchanged. For example, "!DELIMITER:" has 11 characters and gains 3 spaces at pad
        /// 14. A null text throws NullReferenceException.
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
