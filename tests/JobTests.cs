/*
 * One test per user job, each run against a freshly started main window through FormDriver.
 * Settings are typed into the entry boxes, selectors are set directly, and sweeps are started with
 * the Calculate button. Results are then read back from the sweep manager or the graph. The file
 * constants are small data files written to disk and loaded the same way the Load buttons do.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ColdplayUncertaintyCalculator;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using ParameterEntry;
using Presenters;
using SweepController;
using Xunit;

/// <summary>
/// One test a job, each through the main window that the program's start builds.
/// </summary>
public class JobTests
{
    // A two-port whose S21 is 0 dB, where the fixed |S21| default is 20 dB.
    public const string S2P = "! DUT\n# GHz S DB R 50\n1 -15 10 0 0 -30 0 -15 0\n10 -15 10 0 0 -30 0 -15 0\n";
    /// <summary>
    /// Gain file with a two-column header after a point number: frequency in GHz, then gain in dB.
    /// The gain is 0 dB at 1.5 and 10 GHz.
    /// </summary>
    public const string Gain = "Gain\n!PARAMETER: B2/1\nPNT FREQ1.GHZ LOGMAG1\n1 1.5 0\n2 10 0\n";
    /// <summary>
    /// Noise-figure file in the same layout, with 6 dB at 1 and 10 GHz. The loaded-NF test expects
    /// 6 dB at every swept point.
    /// </summary>
    public const string NF = "NF\n!PARAMETER: NOISE FIGURE\nPNT FREQ1.GHZ LOGMAG1\n1 1 6\n2 10 6\n";

    private static UncertaintyForFrequnecyStruct CalculateThreePoints(MainForm form)
    {
        // With the default 1 to 10 GHz span, three points fall at 1, 5.5 and 10 GHz, a step of (10
        // - 1) / 2 = 4.5.
        FormDriver.Type(form, "NumberOfPoints", "3");
        FormDriver.Calculate(form);
        return FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData();
    }

    private static double Spread(UncertaintyForFrequnecyStruct data, int i)
    {
        // Width of the limit band at point i, upper limit minus lower limit.
        return data.UpperUncertaintyDataList[i] - data.LowerUncertaintyDataList[i];
    }

    private static ScatterGraph Graph(MainForm form)
    {
        // The presenter puts its graph in GraphPanel as the panel's first control.
        return (ScatterGraph)FormDriver.Find<Panel>(form, "GraphPanel").Controls[0];
    }

    [Fact]
    public void StartShowsGraphEntriesSelectorsAndActions()
    {
        using (MainForm form = FormDriver.Start())
        {
            Assert.IsType<ScatterGraph>(FormDriver.Find<Panel>(form, "GraphPanel").Controls[0]);
            // A filled text in every box shows that each entry was bound to its parameter.
            foreach (string setting in new[] { "StartFrequency", "StopFrequency", "NumberOfPoints", "NumberOfRMSPoints", "IFBW", "Temperature",
                "ReceiverGain", "ReceiverNoiseFigure", "DesiredUncertainty", "S11", "S12", "S21", "S22", "DUTNoiseFigure", "ScaleMax", "ScaleMin",
                "PointByPointAveraging", "SweepBySweepAveraging", "TerminationReflectionCoefficient" })
                Assert.NotEqual("", FormDriver.Box(form, setting).Text);
            Assert.Equal(3, FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").Items.Count);
            Assert.True(FormDriver.Find<CheckBox>(form, "AutoScaleCheckBox").Checked);
            Assert.True(form.parameterAccessObj.IsAutoScale);
            foreach (string selector in new[] { "AutoScaleCheckBox", "FrequencyConvertingCheckBox", "UseLoadedDUTDataCheckBox", "UseNFCheckBox",
                "ZoomInCheckBox", "ZoomOutCheckBox", "MarkerCheckBox" })
                FormDriver.Find<CheckBox>(form, selector);
            foreach (string action in new[] { "CalculateButton", "DefaultButton", "CalSetupButton", "LoadS2PButton", "LoadGainButton", "LoadNFButton",
                "SaveDataButton", "SaveSetupButton", "RecallSetupButton" })
                FormDriver.Find<Button>(form, action);
        }
    }

    [Fact]
    public void TypedSettingIsStoredInItsDisplayUnits()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Type(form, "StartFrequency", "2.5");
            // Typed in GHz, stored in x1 units: 2.5 becomes 2.5e9. The main window shows six
            // decimals.
            Assert.Equal(2.5e9, form.parameterAccessObj.StartFrequency.ValueInX1Units);
            Assert.Equal("2.500000", FormDriver.Box(form, "StartFrequency").Text);
            using (ParameterEntryControl entry = new ParameterEntryControl())
            {
                entry.Open(form.parameterAccessObj.StartFrequency);
                Assert.Equal("GHz", entry.UnitsLabel.Text);
                // A separately opened entry control shows the same value in GHz, but with twelve
                // decimals.
                Assert.Equal("2.500000000000", entry.NumericEntryTextBox.Text);
                entry.Close();
            }
        }
    }

    [Fact]
    public void CalSetupShowsAndEditsTheCalibrationSettings()
    {
        using (MainForm form = FormDriver.Start())
        {
            string[] titles = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                CalSetup calSetup = Application.OpenForms.OfType<CalSetup>().FirstOrDefault();
                // The titles check makes the tick act only once. The dialog may still be open on
                // later ticks, before OK has closed it.
                if (calSetup == null || titles != null)
                    return;
                ParameterEntryControl[] entries = calSetup.Controls[0].Controls.OfType<ParameterEntryControl>().ToArray();
                titles = entries.Select(entry => entry.TitleLabel.Text).ToArray();
                // The first key starts the entry, the text is replaced, and Enter commits -25.
                FormDriver.Press(entries[0].NumericEntryTextBox, '-');
                entries[0].NumericEntryTextBox.Text = "-25";
                FormDriver.Press(entries[0].NumericEntryTextBox, '\r');
                FormDriver.Click(calSetup, "OkButton");
            };
            timer.Start();
            // ShowDialog blocks here until the timer handler has pressed OK.
            FormDriver.Click(form, "CalSetupButton");
            timer.Dispose();
            Assert.Equal(6, titles.Length);
            Assert.StartsWith("Enter the worst-case in-band receiver match", titles[0]);
            Assert.StartsWith("Enter P1dB of the receiver system", titles[5]);
            Assert.Equal(-25, form.parameterAccessObj.ReceiverMatch.ValueInX1Units);
            Assert.Empty(Application.OpenForms.OfType<CalSetup>());
        }
    }

    [Fact]
    public void CalculatesUncertaintyVsFrequency()
    {
        using (MainForm form = FormDriver.Start())
        {
            UncertaintyForFrequnecyStruct data = CalculateThreePoints(form);
            Assert.Equal(new[] { 1.0, 5.5, 10.0 }, data.FrequencyDataList);
            for (int i = 0; i < 3; i++)
            {
                Assert.True(data.UpperUncertaintyDataList[i] > data.NoiseFigureDataList[i]);
                Assert.True(data.NoiseFigureDataList[i] > data.LowerUncertaintyDataList[i]);
            }
            Assert.Equal(100, FormDriver.Find<ProgressBar>(form, "SweepProgressBar").Value);
        }
    }

    [Fact]
    public void CalculatesUncertaintyVsDUTGain()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex = (int)Parameters.PlotType.UncVsDUTGain;
            FormDriver.Type(form, "NumberOfPoints", "3");
            FormDriver.Calculate(form);
            UncertaintyForGainStruct data = FormDriver.Sweep(form).GetSweepGainData();
            // Three DUT-gain points from 0 dB to 40 dB, a step of 20 dB.
            Assert.Equal(new[] { 0.0, 20.0, 40.0 }, data.GainDataList);
            // The band is wider at 0 dB gain than at 40 dB.
            Assert.True(data.UpperUncertaintyDataList[0] - data.LowerUncertaintyDataList[0] > data.UpperUncertaintyDataList[2] - data.LowerUncertaintyDataList[2]);
            Assert.True(data.UpperUncertaintyDataList[2] > data.NoiseFigureDataList[2] && data.NoiseFigureDataList[2] > data.LowerUncertaintyDataList[2]);
        }
    }

    [Fact]
    public void CalculatesReceiverGainVsFrequency()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex = (int)Parameters.PlotType.RCVRGainForUNVVsFreq;
            FormDriver.Type(form, "NumberOfPoints", "3");
            FormDriver.Calculate(form);
            GainForFrequnecyStruct data = FormDriver.Sweep(form).GetSweepGainFrequnecyData();
            Assert.Equal(new[] { 1.0, 5.5, 10.0 }, data.FrequnecyDataList);
            Assert.All(data.GainDataList, gain => Assert.False(double.IsNaN(gain) || double.IsInfinity(gain)));
            // Only this plot's data is filled; the frequency uncertainty data stays empty.
            Assert.Empty(FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData().FrequencyDataList);
        }
    }

    [Fact]
    public void StartAboveStopIsReportedAndNoSweepStarts()
    {
        using (MainForm form = FormDriver.Start())
        {
            // 20 GHz is above the default 10 GHz stop frequency.
            FormDriver.Type(form, "StartFrequency", "20");
            Assert.True(FormDriver.ShowsMessageBox(() => FormDriver.Click(form, "CalculateButton")));
            Assert.Equal("Start frequency should be less than stop frequency", FormDriver.Find<Label>(form, "StatusLabel").Text);
            Assert.True(FormDriver.Find<Button>(form, "CalculateButton").Enabled);
            // Gives any sweep that had started time to produce data before checking that none was
            // made.
            Thread.Sleep(200);
            Assert.Empty(FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData().FrequencyDataList);
        }
    }

    [Fact]
    public void SweepsWithLoadedS2PData()
    {
        using (MainForm form = FormDriver.Start())
        {
            form.LoadDataFile(FileType.SParameter, FormDriver.WriteFile("dut.s2p", S2P));
            CheckBox useLoaded = FormDriver.Find<CheckBox>(form, "UseLoadedDUTDataCheckBox");
            // Loading the S2P file is what enables the box. Before that, checking it would be
            // cleared again at once.
            Assert.True(useLoaded.Enabled);
            useLoaded.Checked = true;
            UncertaintyForFrequnecyStruct data = CalculateThreePoints(form);
            // A 0 dB DUT gain spreads the limits far more than the fixed 20 dB does (about 0.4 dB).
            Assert.True(Spread(data, 1) > 1.0);
        }
    }

    [Fact]
    public void SweepsWithLoadedNoiseFigure()
    {
        using (MainForm form = FormDriver.Start())
        {
            form.LoadDataFile(FileType.NF, FormDriver.WriteFile("dut_nf.txt", NF));
            FormDriver.Find<CheckBox>(form, "UseNFCheckBox").Checked = true;
            UncertaintyForFrequnecyStruct data = CalculateThreePoints(form);
            // Compared to nine decimals: every swept point takes the file's 6 dB.
            Assert.All(data.NoiseFigureDataList, nf => Assert.Equal(6.0, nf, 9));
        }
    }

    [Fact]
    public void SweepsAFrequencyConvertingDUTWithLoadedGain()
    {
        using (MainForm form = FormDriver.Start())
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so the gain file is parsed while a
            // comma culture is active.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                form.LoadDataFile(FileType.Gain, FormDriver.WriteFile("dut_gain.txt", Gain));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // A period is the decimal point whatever the machine's culture.
            Assert.Equal("1500000000", form.userActionPresenterObj.GetLoadFileData(FileType.Gain).Rows[0]["Frequency"]);
            CheckBox useLoaded = FormDriver.Find<CheckBox>(form, "UseLoadedDUTDataCheckBox");
            // The gain file only feeds a frequency-converting DUT, so the box stays disabled until
            // that box is checked.
            Assert.False(useLoaded.Enabled);
            FormDriver.Find<CheckBox>(form, "FrequencyConvertingCheckBox").Checked = true;
            useLoaded.Checked = true;
            UncertaintyForFrequnecyStruct data = CalculateThreePoints(form);
            Assert.True(Spread(data, 1) > 1.0);
        }
    }

    [Fact]
    public void ShowsEachLoadedFileNameAndData()
    {
        using (MainForm form = FormDriver.Start())
        {
            form.LoadDataFile(FileType.SParameter, FormDriver.WriteFile("dut.s2p", S2P));
            form.LoadDataFile(FileType.Gain, FormDriver.WriteFile("dut_gain.txt", Gain));
            TabControl tabs = FormDriver.Find<TabControl>(form, "DataTabControl");
            Assert.EndsWith("dut.s2p", tabs.TabPages[0].Text);
            Assert.EndsWith("dut_gain.txt", tabs.TabPages[1].Text);
            // The NF tab still reads "None" because no NF file was loaded.
            Assert.Equal("NF: None", tabs.TabPages[2].Text);
            DataGridView s2p = FormDriver.Find<DataGridView>(form, "SParameterDataGridView");
            Assert.Equal(2, s2p.Rows.Count);
            // ms11 and as11 hold the first row's S11 magnitude (-15) and angle (10).
            Assert.Equal(-15.0, double.Parse((string)s2p.Rows[0].Cells["ms11"].Value), 9);
            Assert.Equal(10.0, double.Parse((string)s2p.Rows[0].Cells["as11"].Value), 9);
            Assert.Equal(2, FormDriver.Find<DataGridView>(form, "GainDataGridView").Rows.Count);
        }
    }

    [Fact]
    public void BadDataFileIsReportedAndThePreviousDataStays()
    {
        using (MainForm form = FormDriver.Start())
        {
            form.LoadDataFile(FileType.SParameter, FormDriver.WriteFile("dut.s2p", S2P));
            // The data line carries three values where the two-port lines in S2P carry nine.
            string bad = FormDriver.WriteFile("bad.s2p", "# GHz S DB R 50\n1 -15 10\n");
            Assert.True(FormDriver.ShowsMessageBox(() => form.LoadDataFile(FileType.SParameter, bad)));
            // The failed load leaves the earlier file's name and both of its rows in place.
            Assert.EndsWith("dut.s2p", FormDriver.Find<TabControl>(form, "DataTabControl").TabPages[0].Text);
            Assert.Equal(2, form.userActionPresenterObj.GetLoadFileData(FileType.SParameter).Rows.Count);
            Assert.Contains("is corrupted", FormDriver.Find<Label>(form, "StatusLabel").Text);
        }
    }

    [Fact]
    public void SavesTheResultsAsTxtAndCsv()
    {
        using (MainForm form = FormDriver.Start())
        {
            CalculateThreePoints(form);
            string txt = Path.Combine(Path.GetTempPath(), "nfuc-results.txt");
            string csv = Path.Combine(Path.GetTempPath(), "nfuc-results.csv");
            form.SaveData(txt);
            form.SaveData(csv);
            string[] txtLines = File.ReadAllLines(txt);
            // Eight lines: four header lines, the column line at index 4, and the three data rows.
            Assert.Equal(8, txtLines.Length);
            Assert.Equal("PNT\tFREQ.GHZ\tUpper Unc.dB\tNoise Figure.dB\tLower Unc.dB", txtLines[4]);
            // The last row is point 3 at 10 GHz, written with nine decimals.
            Assert.StartsWith("3\t10.000000000\t", txtLines[7]);
            Assert.Equal("PNT,FREQ.GHZ,Upper Unc.dB,Noise Figure.dB,Lower Unc.dB", File.ReadAllLines(csv)[4]);
        }
    }

    [Fact]
    public void SavedSetupIsRecalledIntoTheWindowAndTheNextSweep()
    {
        using (MainForm form = FormDriver.Start())
        {
            string setup = Path.Combine(Path.GetTempPath(), "nfuc-setup.xml");
            FormDriver.Type(form, "StopFrequency", "4");
            FormDriver.Type(form, "NumberOfPoints", "3");
            FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex = (int)Parameters.PlotType.RCVRGainForUNVVsFreq;
            FormDriver.Find<CheckBox>(form, "AutoScaleCheckBox").Checked = false;
            form.userActionPresenterObj.SaveSetUp(setup);
            // Default sets the stop frequency back to 10 GHz, so the recall below must restore the
            // saved 4 GHz.
            FormDriver.Click(form, "DefaultButton");
            Assert.Equal("10.000000", FormDriver.Box(form, "StopFrequency").Text);

            form.RecallSetup(setup);
            Assert.Equal("4.000000", FormDriver.Box(form, "StopFrequency").Text);
            Assert.Equal("3", FormDriver.Box(form, "NumberOfPoints").Text);
            Assert.Equal((int)Parameters.PlotType.RCVRGainForUNVVsFreq, FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex);
            Assert.False(FormDriver.Find<CheckBox>(form, "AutoScaleCheckBox").Checked);
            FormDriver.Calculate(form);
            // Three points from 1 to 4 GHz, a step of 1.5, so the recalled setup drove the sweep.
            Assert.Equal(new[] { 1.0, 2.5, 4.0 }, FormDriver.Sweep(form).GetSweepGainFrequnecyData().FrequnecyDataList);
        }
    }

    [Fact]
    public void DefaultPutsEverySettingBackAndDropsTheResults()
    {
        using (MainForm form = FormDriver.Start())
        {
            CalculateThreePoints(form);
            FormDriver.Type(form, "S11", "-10");
            FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex = (int)Parameters.PlotType.UncVsDUTGain;
            FormDriver.Find<CheckBox>(form, "AutoScaleCheckBox").Checked = false;
            FormDriver.Click(form, "DefaultButton");
            Assert.Equal("51", FormDriver.Box(form, "NumberOfPoints").Text);
            Assert.Equal("-15.00", FormDriver.Box(form, "S11").Text);
            Assert.Equal(0, FormDriver.Find<ComboBox>(form, "PlotTypeComboBox").SelectedIndex);
            Assert.Equal(Parameters.PlotType.UncVsFreq, form.parameterAccessObj.SelectedPlotType);
            Assert.True(form.parameterAccessObj.IsAutoScale);
            // Default also drops the earlier sweep's results and resets the graph caption.
            Assert.Empty(FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData().FrequencyDataList);
            Assert.Equal("NF Uncertainty vs. Frequency (with 95% confidence level limit lines)", Graph(form).Caption);
        }
    }

    [Fact]
    public void ManualYScaleIsAppliedToThePlot()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Find<CheckBox>(form, "AutoScaleCheckBox").Checked = false;
            FormDriver.Type(form, "ScaleMax", "8");
            FormDriver.Type(form, "ScaleMin", "1");
            CalculateThreePoints(form);
            // With auto scale off, the Y axis takes the typed Min and Max exactly.
            Range range = Graph(form).YAxes[0].Range;
            Assert.Equal(1, range.Minimum);
            Assert.Equal(8, range.Maximum);
        }
    }

    [Fact]
    public void ZoomsAboutAClickAndShowsMarkers()
    {
        using (MainForm form = FormDriver.Start())
        {
            CalculateThreePoints(form);
            ScatterGraph graph = Graph(form);
            MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // A left click in the middle of the graph.
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, graph.Width / 2, graph.Height / 2, 0);
            FormDriver.Find<CheckBox>(form, "ZoomInCheckBox").Checked = true;
            mouseDown.Invoke(graph, new object[] { click });
            double zoomedSpan = graph.XAxes[0].Range.Maximum - graph.XAxes[0].Range.Minimum;
            // The calculated span is 9 GHz, from 1 to 10 GHz. Zooming in must leave less than 90
            // percent of it.
            Assert.True(zoomedSpan < 9 * 0.9);
            FormDriver.Find<CheckBox>(form, "ZoomOutCheckBox").Checked = true;
            // Checking zoom out turns zoom in off, so only one graph mode is active at a time.
            Assert.False(FormDriver.Find<CheckBox>(form, "ZoomInCheckBox").Checked);
            mouseDown.Invoke(graph, new object[] { click });
            Assert.True(graph.XAxes[0].Range.Maximum - graph.XAxes[0].Range.Minimum > zoomedSpan);
            FormDriver.Find<CheckBox>(form, "MarkerCheckBox").Checked = true;
            Assert.All(graph.Cursors, cursor => Assert.True(cursor.Visible));
            FormDriver.Find<CheckBox>(form, "MarkerCheckBox").Checked = false;
            Assert.All(graph.Cursors, cursor => Assert.False(cursor.Visible));
        }
    }

    [Fact]
    public void ClosingTheWindowStopsARunningSweep()
    {
        MainForm form = FormDriver.Start();
        // 2000 points keep the sweep running long enough to close the window during it.
        FormDriver.Type(form, "NumberOfPoints", "2000");
        FormDriver.Click(form, "CalculateButton");
        FormDriver.PumpUntil(() => FormDriver.Find<ProgressBar>(form, "SweepProgressBar").Value > 0 || FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData().FrequencyDataList.Count > 0);
        Thread sweepThread = (Thread)typeof(SweepControllerManager).GetField("TheThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FormDriver.Sweep(form));
        form.Close();
        // Join returns true only if the sweep thread ended within five seconds after the window
        // closed.
        Assert.True(sweepThread.Join(5000));
    }
}
