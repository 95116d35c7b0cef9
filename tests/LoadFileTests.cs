/*
 * Checks the readers for Touchstone S-parameter files and for text traces of gain and noise
 * figure. Each test writes a small file through FormDriver.WriteFile and passes the returned path
 * to a reader's constructor, which parses the whole file at once and throws a plain Exception with
 * a message on any bad input. One test writes Touchstone data under a comma-decimal culture and
 * reads it back, and the last test checks the phase unwrapping helper.
 */
using System;
using System.Collections.Generic;
using LoadFile;
using Xunit;

/// <summary>
/// The readers of the DUT data files.
/// </summary>
public class LoadFileTests
{
    [Fact]
    public void TouchstoneReadsEachFormatAndFrequencyUnit()
    {
        // Lines starting with "!" or ";" are skipped. Pairs come in the order S11, S21, S12, S22,
        // so -20 dB at 90° gives 0.1 on the imaginary axis, and -40 dB at 180° gives -0.01.
        OBMENO2PData db = new OBMENO2PData(FormDriver.WriteFile("db.s2p", "! comment\n; note\n# GHz S DB R 50\n2 -20 90 0 0 -40 180 -6.0206 0\n"));
        Assert.Equal(2e9, db.FreqList[0]);
        Assert.Equal(0.0, db.S11[0].Real, 9);
        Assert.Equal(0.1, db.S11[0].Imag, 9);
        Assert.Equal(1.0, db.S21[0].Real, 9);
        Assert.Equal(-0.01, db.S12[0].Real, 9);
        // -6.0206 dB is close to a magnitude of 0.5 but not exact, so only four places are
        // compared.
        Assert.Equal(0.5, db.S22[0].Real, 4);

        // Fields may be separated by a tab or by several spaces. In MA format, 0.5 at -90° gives
        // an imaginary part of -0.5.
        OBMENO2PData ma = new OBMENO2PData(FormDriver.WriteFile("ma.s2p", "# MHz S MA R 50\n100\t0.5  -90 1 0 1 0 1 0\n"));
        Assert.Equal(1e8, ma.FreqList[0]);
        Assert.Equal(-0.5, ma.S11[0].Imag, 9);

        // In RI format the values are taken as given, so S21 gets the third and fourth numbers and
        // S12 the fifth and sixth.
        OBMENO2PData ri = new OBMENO2PData(FormDriver.WriteFile("ri.s2p", "# kHz S RI R 50\n5 0.1 0.2 0.3 0.4 0.5 0.6 0.7 0.8\n"));
        Assert.Equal(5e3, ri.FreqList[0]);
        Assert.Equal(0.3, ri.S21[0].Real);
        Assert.Equal(0.6, ri.S12[0].Imag);

        // Each data line adds one point, and Hz scales by 1.
        OBMENO2PData hz = new OBMENO2PData(FormDriver.WriteFile("hz.s2p", "# Hz S RI R 50\n5 1 0 1 0 1 0 1 0\n6 1 0 1 0 1 0 1 0\n"));
        Assert.Equal(new List<double> { 5, 6 }, hz.FreqList);
        Assert.Equal(2, hz.NumPoints);

        // With no option line the file is read as GHz and magnitude/angle.
        OBMENO2PData plain = new OBMENO2PData(FormDriver.WriteFile("plain.s2p", "1 0.5 0 1 0 1 0 1 0\n"));
        // 1 GHz scales to 1e9, and magnitude 0.5 at angle 0 gives a real part of 0.5.
        Assert.Equal(1e9, plain.FreqList[0]);
        Assert.Equal(0.5, plain.S11[0].Real);
    }

    [Fact]
    public void TouchstoneRefusesBadLinesAndHeaders()
    {
        // A two-port line needs nine fields and this one has eight. The message ends with the file
        // name and the line number counted from 1, which includes the option line.
        Exception fields = Assert.Throws<Exception>(() => new OBMENO2PData(FormDriver.WriteFile("fields.s2p", "# GHz S DB R 50\n1 -15 10 20 0 -30 0 -15\n")));
        Assert.EndsWith("fields.s2p line 2 is corrupted", fields.Message);
        // An unknown frequency unit, an unknown data format and a field that is not a number are
        // each refused.
        Assert.Throws<Exception>(() => new OBMENO2PData(FormDriver.WriteFile("unit.s2p", "# THz S DB R 50\n1 -15 10 20 0 -30 0 -15 0\n")));
        Assert.Throws<Exception>(() => new OBMENO2PData(FormDriver.WriteFile("format.s2p", "# GHz S XY R 50\n1 -15 10 20 0 -30 0 -15 0\n")));
        Assert.Throws<Exception>(() => new OBMENO2PData(FormDriver.WriteFile("number.s2p", "# GHz S DB R 50\n1 -15 x 20 0 -30 0 -15 0\n")));
        Exception missing = Assert.Throws<Exception>(() => new OBMENO2PData("/nonexistent/dut.s2p"));
        Assert.Equal("File /nonexistent/dut.s2p not found", missing.Message);
    }

    [Fact]
    public void TouchstoneWritersKeepRealImaginaryDataUnderACommaCulture()
    {
        // The one-port reader takes a single pair per line, after the frequency.
        OBMENO2PData twoPort = new OBMENO2PData(FormDriver.WriteFile("ri2.s2p", "# GHz S RI R 50\n1.5 0.1 -0.2 0.3 0.4 0.5 0.6 -0.7 0.8\n"));
        OBMENO1PData onePort = new OBMENO1PData(FormDriver.WriteFile("ri1.s1p", "# GHz S RI R 50\n1.5 0.1 -0.2\n"));
        Assert.Equal(0.1, onePort.S11[0].Real, 12);
        Assert.Equal(-0.2, onePort.S11[0].Imag, 12);
        // Writing empty text only creates the target files, which the writers then fill.
        string twoPortCopy = FormDriver.WriteFile("copy.s2p", "");
        string onePortCopy = FormDriver.WriteFile("copy.s1p", "");
        // de-DE uses a comma as its decimal sign. Reading the copies back checks that the written
        // numbers still parse as 1.5 GHz and the original pairs, and the finally block puts the
        // thread's culture back for the other tests.
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            twoPort.writes2pfile((int)ConvMode.RealImag, twoPortCopy);
            onePort.writesFile((int)ConvMode.RealImag, onePortCopy);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
        OBMENO2PData twoPortRead = new OBMENO2PData(twoPortCopy);
        Assert.Equal(1.5e9, twoPortRead.FreqList[0], 3);
        Assert.Equal(-0.2, twoPortRead.S11[0].Imag, 8);
        Assert.Equal(0.8, twoPortRead.S22[0].Imag, 8);
        OBMENO1PData onePortRead = new OBMENO1PData(onePortCopy);
        Assert.Equal(1.5e9, onePortRead.FreqList[0], 3);
        Assert.Equal(0.1, onePortRead.S11[0].Real, 8);
        Assert.Equal(-0.2, onePortRead.S11[0].Imag, 8);
    }

    [Fact]
    public void GainReaderConvertsLogMagnitudeAndChecksTheFile()
    {
        // The MHZ suffix in the column header scales 100 to 1e8. LOGMAG values are turned into
        // linear ratios, so 20 dB becomes 10 and -20 dB becomes 0.1.
        GainData gain = new GainData(FormDriver.WriteFile("gain.txt", "Title\n!PARAMETER: B2/1\nPNT FREQ1.MHZ LOGMAG1\n1 100 20\n2 200 -20\n"));
        Assert.Equal(new List<double> { 1e8, 2e8 }, gain.Freqlist);
        Assert.Equal(10.0, gain.GainList[0], 9);
        Assert.Equal(0.1, gain.GainList[1], 9);

        // A !PARAMETER line other than B2/1 is refused.
        Assert.Equal("B2/1 is required in Trace 1.", Assert.Throws<Exception>(() =>
            new GainData(FormDriver.WriteFile("s21.txt", "Title\n!PARAMETER: S21\nPNT FREQ1.GHZ LOGMAG1\n1 1 20\n2 2 20\n"))).Message);
        Assert.Equal("Data is required to be in LOGMAG format in Trace 1.", Assert.Throws<Exception>(() =>
            new GainData(FormDriver.WriteFile("phase.txt", "Title\nPNT FREQ1.GHZ PHASE1\n1 1 20\n2 2 20\n"))).Message);
        // At least two data points are needed.
        Assert.Equal("Insufficient data.", Assert.Throws<Exception>(() =>
            new GainData(FormDriver.WriteFile("one.txt", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 1 20\n"))).Message);
        // The file type is judged by its extension, so the same content in a .dat file is refused.
        Assert.Equal("wrong file type selected.", Assert.Throws<Exception>(() =>
            new GainData(FormDriver.WriteFile("gain.dat", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 1 20\n2 2 20\n"))).Message);
        Assert.Equal("File is corrupted. at line 3.", Assert.Throws<Exception>(() =>
            new GainData(FormDriver.WriteFile("bad.txt", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 x 20\n2 2 20\n"))).Message);
    }

    [Fact]
    public void NoiseFigureReaderKeepsDecibelsAndChecksTheFile()
    {
        // A KHZ header scales 10 to 1e4. Noise figure stays in dB and is not converted.
        NoiseFigureData nf = new NoiseFigureData(FormDriver.WriteFile("nf.txt", "Title\n!PARAMETER: NOISE FIGURE\nPNT FREQ1.KHZ LOGMAG1\n1 10 3.5\n2 20 4\n"));
        Assert.Equal(new List<double> { 1e4, 2e4 }, nf.Freqlist);
        Assert.Equal(new List<double> { 3.5, 4 }, nf.NFList);

        Assert.Equal("Noise Figure is required in Trace 1.", Assert.Throws<Exception>(() =>
            new NoiseFigureData(FormDriver.WriteFile("gainparam.txt", "Title\n!PARAMETER: GAIN\nPNT FREQ1.GHZ LOGMAG1\n1 1 3\n2 2 3\n"))).Message);
        Assert.Equal("Data is invalid at line 4.", Assert.Throws<Exception>(() =>
            new NoiseFigureData(FormDriver.WriteFile("zero.txt", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 1 3\n2 2 0\n"))).Message);
        Assert.Equal("Insufficient data.", Assert.Throws<Exception>(() =>
            new NoiseFigureData(FormDriver.WriteFile("nfone.txt", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 1 3\n"))).Message);
        Assert.Equal("Data is required to be in LOGMAG format in Trace 1.", Assert.Throws<Exception>(() =>
            new NoiseFigureData(FormDriver.WriteFile("nfphase.txt", "Title\nPNT FREQ1.GHZ PHASE1\n1 1 3\n2 2 3\n"))).Message);
        Assert.Equal("wrong file type selected.", Assert.Throws<Exception>(() =>
            new NoiseFigureData(FormDriver.WriteFile("nf.csv", "Title\nPNT FREQ1.GHZ LOGMAG1\n1 1 3\n2 2 3\n"))).Message);
    }

    [Fact]
    public void PhaseUnwrapRemovesTurnJumps()
    {
        List<double> unwrapped;
        // The values are radians. The jump from 3.0 to -3.0 is -6, beyond -π, so 2π is added. The
        // jump back to 3.0 takes that offset away again, and 0.5 moves by only -2.5 and is left as
        // it is.
        FileOperations.S2PFile.unwrap_dj(new List<double> { 3.0, -3.0, 3.0, 0.5 }, out unwrapped);
        Assert.Equal(3.0, unwrapped[0]);
        Assert.Equal(3.0 + 2 * Math.PI - 6.0, unwrapped[1], 12);
        Assert.Equal(3.0, unwrapped[2], 12);
        Assert.Equal(0.5, unwrapped[3], 12);
        // Empty input gives an empty result instead of an error.
        FileOperations.S2PFile.unwrap_dj(new List<double>(), out unwrapped);
        Assert.Empty(unwrapped);
    }
}
