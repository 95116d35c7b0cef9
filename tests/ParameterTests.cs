/*
 * Checks numeric settings at three layers. NumericParameter holds the value and applies the range
 * and validity rules, and NumericParameterPresenter turns text into values, clamping entries that
 * are out of range. The NumericTextBox on the main form handles editing keys and focus. The
 * remaining tests cover the conversions between text and numbers with unit multipliers,
 * FormatNumeric display strings, and the unit helpers that convert to and from base units.
 */
using System;
using Library.ParameterFormatting;
using Library.Parameters;
using Library.Units;
using Presenters;
using Xunit;

/// <summary>
/// Settings: the range rules, the entry conversions and the display format.
/// </summary>
public class ParameterTests
{
    /// <summary>
    /// Builds a relative power setting limited to -10 to +10 dB with a value of 1 dB.
    /// </summary>
    private static NumericParameter Level()
    {
        NumericParameter parameter = new NumericParameter();
        parameter.Type = NumericParameter.ParameterType.LogPowerRelative;
        parameter.Min = LevelUnits.dB(-10);
        parameter.Max = LevelUnits.dB(10);
        parameter.SetValue(LevelUnits.dB(1));
        return parameter;
    }

    [Fact]
    public void NumericParameterKeepsItsValueOnOutOfRangeOrInvalidValues()
    {
        NumericParameter parameter = Level();
        double coupled = double.NaN;
        int changes = 0;
        // Couple reads Value while it is being called. Since it sees 1 dB during SetValue(10 dB),
        // Couple runs before the new value is stored.
        parameter.Couple = delegate (double value) { coupled = parameter.Value; };
        parameter.ValueChangeEvent += delegate { changes++; };
        Assert.Equal(NumericParameter.Error.None, parameter.SetValue(LevelUnits.dB(10)));
        Assert.Equal(LevelUnits.dB(1), coupled);
        // Max is inclusive, because 10 dB is accepted and 10.01 dB overflows.
        Assert.Equal(NumericParameter.Error.Overflow, parameter.SetValue(LevelUnits.dB(10.01)));
        Assert.Equal(NumericParameter.Error.Underflow, parameter.SetValue(LevelUnits.dB(-11)));
        // Validate runs even for values inside the range, and returning false gives NotValid.
        parameter.Validate = delegate (double value) { return value < 0; };
        Assert.Equal(NumericParameter.Error.NotValid, parameter.SetValue(LevelUnits.dB(5)));
        // The three failed sets leave 10 dB in place and raise no change event, so only the one
        // accepted set is counted.
        Assert.Equal(LevelUnits.dB(10), parameter.Value);
        Assert.Equal(1, changes);
    }

    [Fact]
    public void PresenterClampsOutOfRangeEntriesAndDropsInvalidOnes()
    {
        NumericParameter parameter = Level();
        NumericParameterPresenter presenter = new NumericParameterPresenter(parameter);
        double shown = double.NaN;
        presenter.ValueChangeEvent += delegate (object sender, ValueChangeEventArgs e) { shown = e.Value; };
        // The presenter clamps 25 to the 10 dB maximum instead of refusing it, and raises its
        // event with the clamped value.
        presenter.SetValue("25", ConvertToNumeric.UnitsMultiplier.x1);
        Assert.Equal(10, presenter.ValueInX1Units);
        Assert.Equal(10, shown);
        presenter.SetValue("-25", ConvertToNumeric.UnitsMultiplier.x1);
        Assert.Equal(-10, presenter.ValueInX1Units);
        // An entry that fails Validate is dropped without any change, while text that is not a
        // number throws FormatException.
        parameter.Validate = delegate (double value) { return false; };
        presenter.SetValue("3", ConvertToNumeric.UnitsMultiplier.x1);
        Assert.Equal(-10, presenter.ValueInX1Units);
        Assert.Throws<FormatException>(() => presenter.SetValue("abc", ConvertToNumeric.UnitsMultiplier.x1));
    }

    [Fact]
    public void EntryBoxRefusesNonNumbersAndRestoresOnEscapeOrKeepsOnLeaving()
    {
        using (ColdplayUncertaintyCalculator.MainForm form = FormDriver.Start())
        {
            // Empty text and a lone minus sign leave the box at -15.00. The value 500 is clamped
            // and shown with two decimals.
            FormDriver.Type(form, "S11", "");
            Assert.Equal("-15.00", FormDriver.Box(form, "S11").Text);
            FormDriver.Type(form, "S11", "-");
            Assert.Equal("-15.00", FormDriver.Box(form, "S11").Text);
            FormDriver.Type(form, "S11", "500");
            Assert.Equal("100.00", FormDriver.Box(form, "S11").Text);

            ParameterEntry.NumericTextBox box = FormDriver.Box(form, "S21");
            // A key press starts an edit, and Escape (U+001B) brings back the committed 20.00.
            FormDriver.Press(box, '1');
            box.Text = "12";
            FormDriver.Press(box, '\u001B');
            Assert.Equal("20.00", box.Text);
            FormDriver.Press(box, '1');
            box.Text = "12";
            // OnLostFocus is protected, so reflection is used to call it. Leaving the box commits
            // the typed 12.
            typeof(ParameterEntry.NumericTextBox).GetMethod("OnLostFocus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(box, new object[] { EventArgs.Empty });
            Assert.Equal(12, form.parameterAccessObj.S21.ValueInX1Units);
        }
    }

    [Fact]
    public void ConvertToNumericAppliesTheUnitMultiplier()
    {
        // The character multipliers k, M and m scale by 1e3, 1e6 and 1e-3, and 'x' leaves the
        // number as it is.
        Assert.Equal(4700, ConvertToNumeric.StringToNumeric("4.7", 'k'));
        Assert.Equal(2e6, ConvertToNumeric.StringToNumeric("2", 'M'));
        Assert.Equal(2e-3, ConvertToNumeric.StringToNumeric("2", 'm'), 15);
        // N scales by 1e-9, so 10 gives 1e-8.
        Assert.Equal(1e-8, ConvertToNumeric.StringToNumeric("10", ConvertToNumeric.UnitsMultiplier.N), 15);
        Assert.Equal(7, ConvertToNumeric.StringToNumeric("7", 'x'));
        // 2500 in K units is 2.5e6 in base units, which is 2.5 in MA units.
        Assert.Equal(2.5, ConvertToNumeric.ConvertUnits(2500, ConvertToNumeric.UnitsMultiplier.K, ConvertToNumeric.UnitsMultiplier.MA), 12);
        // The multiplier is chosen from the size of the value, so -2.2e7 also gives MA, and 0
        // gives x1.
        Assert.Equal(ConvertToNumeric.UnitsMultiplier.MI, ConvertToNumeric.GetUnitsMultiplier(0.0047));
        Assert.Equal(ConvertToNumeric.UnitsMultiplier.MA, ConvertToNumeric.GetUnitsMultiplier(-2.2e7));
        Assert.Equal(ConvertToNumeric.UnitsMultiplier.x1, ConvertToNumeric.GetUnitsMultiplier(0.0));
        Assert.Throws<FormatException>(() => ConvertToNumeric.StringToNumeric(null));
        Assert.Throws<FormatException>(() => ConvertToNumeric.StringToNumeric(""));
    }

    [Fact]
    public void FormatNumericRoundsAndSeparates()
    {
        // By default a comma groups thousands and trailing zeros are dropped, so 1234567.5 keeps
        // one decimal and -0.126 rounds to -0.13.
        FormatNumeric format = new FormatNumeric();
        format.DecimalPlaces = 2;
        Assert.Equal("1,234,567.5", format.NumberToString(1234567.5));
        Assert.Equal("-0.13", format.NumberToString(-0.126));
        // With SignificantDigitsOnly turned off, two decimals are always printed. PrintSigns.None
        // drops the minus sign too.
        format.SignificantDigitsOnly = false;
        format.IntegralThousandsSeperator = FormatNumeric.ThousandsSeperators.Space;
        format.PrintSign = FormatNumeric.PrintSigns.PositiveAndNegative;
        Assert.Equal("+1 000.50", format.NumberToString(1000.5));
        format.PrintSign = FormatNumeric.PrintSigns.None;
        Assert.Equal("3.00", format.NumberToString(-3.0));

        // In significant-digits mode, 1.0 is printed with no decimal point.
        format.SignificantDigitsOnly = true;
        format.DecimalPlaces = 4;
        format.FractionalThousandsSeperator = FormatNumeric.ThousandsSeperators.Space;
        Assert.Equal("1", format.NumberToString(1.0));
        Assert.Equal("1.5", format.NumberToString(1.5));
        string huge = null;
        // 1e305 is formatted on a background thread with a 5 s Join, so a formatting loop that
        // never ends fails the test. Values this large come out in exponent form.
        System.Threading.Thread formatting = new System.Threading.Thread(() => huge = format.NumberToString(1e305));
        formatting.IsBackground = true;
        formatting.Start();
        Assert.True(formatting.Join(5000));
        Assert.Equal("1E+305", huge);
    }

    [Fact]
    public void UnitsConvertToAndFromBaseUnits()
    {
        NumericParameter parameter = new NumericParameter();
        // Converting to base units and back must return 2.5 for every parameter type, to six
        // places.
        foreach (NumericParameter.ParameterType type in Enum.GetValues(typeof(NumericParameter.ParameterType)))
            Assert.Equal(2.5, parameter.GetX1UnitsValue(type, parameter.GetBaseUnitsValue(type, 2.5)), 6);
        // For Frequency, the base value is 1000 times the x1 value.
        Assert.Equal(2.5e3, parameter.GetBaseUnitsValue(NumericParameter.ParameterType.Frequency, 2.5));
        Assert.Equal(FrequencyUnits.GHz(1), FrequencyUnits.MHz(1000));
        // 1 V converts to 13.0103 dBm.
        Assert.Equal(13.0103, LevelUnits.TodBm(LevelUnits.V(1)), 4);
        Assert.Equal(290, KelvinUnits.ToKel(KelvinUnits.Kel(290)));
        Assert.Equal(TimeUnits.s(1), TimeUnits.ms(1000));
    }
}
