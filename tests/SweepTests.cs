/*
 * Drives the main form and the sweep processor to check two things: Calculate rejects a coupled
 * setting only while the sweep uses it, and non-finite uncertainty bounds fall back to the
 * previous point's values with one error event each. The form steps run in sequence, so each one
 * keeps the values typed before it.
 */
using System.Collections.Generic;
using ColdplayUncertaintyCalculator;
using Parameters;
using Presenters;
using SweepController;
using Xunit;

/// <summary>
/// The checks a sweep rests on: coupled settings and non-finite results.
/// </summary>
public class SweepTests
{
    [Fact]
    public void CoupledSettingsAreCheckedOnlyWhereTheyApply()
    {
        using (MainForm form = FormDriver.Start())
        {
            FormDriver.Find<System.Windows.Forms.CheckBox>(form, "AutoScaleCheckBox").Checked = false;
            FormDriver.Type(form, "ScaleMin", "10");
            Presenters.InvalidOperationException scale = Assert.Throws<Presenters.InvalidOperationException>(() => form.userActionPresenterObj.Calculate());
            Assert.Equal(Exceptions.AutoScaleMinMaxError, scale.error);

            // Turning auto scale back on takes the scale minimum of 10 out of the check, so the
            // next failure must come from the frequency range.
            FormDriver.Find<System.Windows.Forms.CheckBox>(form, "AutoScaleCheckBox").Checked = true;
            FormDriver.Type(form, "StartFrequency", "10");
            Presenters.InvalidOperationException frequency = Assert.Throws<Presenters.InvalidOperationException>(() => form.userActionPresenterObj.Calculate());
            Assert.Equal(Exceptions.StartStopFreqError, frequency.error);

            // The DUT gain sweep does not use the frequency range.
            FormDriver.Find<System.Windows.Forms.ComboBox>(form, "PlotTypeComboBox").SelectedIndex = (int)PlotType.UncVsDUTGain;
            FormDriver.Type(form, "NumberOfPoints", "2");
            // StartFrequency is still 10 here, so this call succeeds only because the gain sweep
            // skips that check.
            FormDriver.Calculate(form);
            Assert.Equal(new[] { 0.0, 40.0 }, FormDriver.Sweep(form).GetSweepGainData().GainDataList);
        }
    }

    [Fact]
    public void NonFiniteBoundsFallBackToThePreviousPointAndAreReported()
    {
        SweepProcessor processor = new SweepProcessor(new ParameterGetters(new ParameterInstances()), new GraphPresenter.GraphPresenter());
        List<string> errors = new List<string>();
        processor.ErrorEvent += delegate (object sender, ErrorEventArgs e) { errors.Add(e.errorMessage); };
        double upper = double.NaN;
        double lower = double.NegativeInfinity;
        processor.CheckUncertaintyInvalidValues(3.4, 2.6, ref upper, ref lower);
        Assert.Equal(3.4, upper);
        Assert.Equal(2.6, lower);
        Assert.Equal(2, errors.Count);
        double finite = 3.1;
        // The first call left lower at 2.6, so both bounds are finite and no event is raised.
        processor.CheckUncertaintyInvalidValues(0, 0, ref finite, ref lower);
        Assert.Equal(3.1, finite);
        Assert.Equal(2, errors.Count);
    }
}
