using System;
using System.Linq;
using System.Windows.Forms;
using ColdplayUncertaintyCalculator;
using SweepController;
using Xunit;

/// <summary>
/// One test a job of the main window, driven through its own controls.
/// </summary>
public class JobTests
{
    [Fact]
    public void CalculatesUncertaintyVsFrequency()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Type(form, "NumberOfPoints", "3");
            FormDriver.Calculate(form);
            UncertaintyForFrequnecyStruct data = FormDriver.Sweep(form).GetSweepUncertaintyFrequnecyData();
            Assert.Equal(new[] { 1.0, 5.5, 10.0 }, data.FrequencyDataList);
            for (int i = 0; i < 3; i++)
            {
                Assert.True(data.UpperUncertaintyDataList[i] > data.NoiseFigureDataList[i]);
                Assert.True(data.NoiseFigureDataList[i] > data.LowerUncertaintyDataList[i]);
            }
            Assert.Equal(100, FormDriver.Find<ProgressBar>(form, "SweepProgressBar").Value);
        }
    }
}
