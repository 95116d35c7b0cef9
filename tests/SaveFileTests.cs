/*
 * Checks the files the application writes. SaveUncertaintyDataToFile writes result tables with a
 * fixed header, a delimiter chosen by TextFileType, and set decimal places for each column.
 * SaveSetupInToXMLFile writes every setting of a ParameterInstances object as an XML element. The
 * main form's RecallSetup must leave the current settings alone when given XML that is not a setup
 * file.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using ColdplayUncertaintyCalculator;
using FileOperations;
using Parameters;
using SweepController;
using Xunit;

/// <summary>
/// The result and setup files.
/// </summary>
public class SaveFileTests
{
    [Fact]
    public void GainAndReceiverGainResultsHaveTheirOwnColumns()
    {
        // Both saves use the same temp path, and the second one replaces the first file.
        string path = Path.Combine(Path.GetTempPath(), "nfuc-gain.csv");
        UncertaintyForGainStruct gain = new UncertaintyForGainStruct();
        gain.GainDataList = new List<double> { 0, 40 };
        gain.UpperUncertaintyDataList = new List<double> { 4.5, 3.2 };
        gain.NoiseFigureDataList = new List<double> { 3, 3 };
        gain.LowerUncertaintyDataList = new List<double> { 1.5, 2.8 };
        new SaveUncertaintyDataToFile().SaveUncertaintyDataForGainSweep(path, gain, TextFileType.CSV);
        string[] lines = File.ReadAllLines(path);
        Assert.Equal("!Noise Figure Uncertainty Calculator", lines[0]);
        Assert.Equal("!DELIMITER:   ,COMMA             ", lines[2]);
        Assert.Equal("!PLOTTYPE:    ,NF Uncertainty vs. Gain", lines[3]);
        Assert.Equal("PNT,Gain.dB,Upper Unc.dB,Noise Figure.dB,Lower Unc.dB", lines[4]);
        Assert.Equal("2,40.000000,3.2000,3.0000,2.8000", lines[6]);

        GainForFrequnecyStruct receiverGain = new GainForFrequnecyStruct();
        receiverGain.FrequnecyDataList = new List<double> { 1.5 };
        receiverGain.GainDataList = new List<double> { 52.25 };
        // TXT uses a tab delimiter. With one point, the file has five header lines and one data
        // row, and the frequency has nine decimals.
        new SaveUncertaintyDataToFile().SaveReceiverGainDataForFrequencySweep(path, receiverGain, TextFileType.TXT);
        lines = File.ReadAllLines(path);
        Assert.Equal(6, lines.Length);
        Assert.Equal("!DELIMITER:   \tTAB               ", lines[2]);
        Assert.Equal("PNT\tFREQ.GHZ\tReceiver Gain.dB", lines[4]);
        Assert.Equal("1\t1.500000000\t52.2500", lines[5]);
    }

    [Fact]
    public void SetupFileHoldsEverySettingAndAForeignFileChangesNothing()
    {
        string path = Path.Combine(Path.GetTempPath(), "nfuc-values.xml");
        ParameterInstances saved = new ParameterInstances();
        // The level is written as -50000 rather than -50, so the file holds the internal value
        // from LevelUnits.dB and not the dB figure.
        saved.rCVRCalPowerLevel.SetValue(Library.Units.LevelUnits.dB(-50));
        saved.isFixedNF.SetValue(false);
        SaveSetupInToXMLFile.SaveSetUp(path, saved);
        XElement root = XElement.Load(path);
        // Twenty-five settings are written with a Min element, booleans as lowercase text, and
        // interPolationLoadedNF is not written at all.
        Assert.Equal(25, root.Elements().Count(element => element.Element("Min") != null));
        Assert.Equal("-50000", root.Element("rCVRCalPowerLevel").Element("Value").Value);
        Assert.Equal("false", root.Element("isFixedNF").Element("Value").Value);
        Assert.Null(root.Element("interPolationLoadedNF"));

        using (MainForm form = FormDriver.Start())
        {
            // S11 is changed to -12 first, so a recall that wrongly applied anything would show up
            // in the value or in the box text.
            FormDriver.Type(form, "S11", "-12");
            string foreign = FormDriver.WriteFile("foreign.xml", "<notes><note>text</note></notes>");
            Assert.True(FormDriver.ShowsMessageBox(() => form.RecallSetup(foreign)));
            Assert.Equal(-12, form.parameterAccessObj.S11.ValueInX1Units);
            Assert.Equal("-12.00", FormDriver.Box(form, "S11").Text);
        }
    }
}
