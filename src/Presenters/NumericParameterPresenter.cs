/*
 * Wraps a NumericParameter for the user interface. Text entered by the user is parsed with a units
 * multiplier, converted to the parameter's base units and stored, and out-of-range entries are
 * clamped to the parameter's limits. Changes to the parameter are re-raised as this presenter's
 * own event, carrying the value in X1 units.
 */
namespace Presenters
{
    using Library.ParameterFormatting;
    using Library.Parameters;
    using System;

    public class NumericParameterPresenter : INumericParameterPresenter
    {
        private NumericParameter numericParameter;
        public event EventHandler<ValueChangeEventArgs> ValueChangeEvent;

        private void RaiseOnValueChange(double Value)
        {
            if (ValueChangeEvent != null)
            {
                ValueChangeEventArgs e = new ValueChangeEventArgs(Value);
                ValueChangeEvent(this, e);
            }
        }

        public NumericParameterPresenter(NumericParameter parameter)
        {
            this.numericParameter = parameter;
            // Forwarding is wired once in the constructor. Every change event from the parameter
            // re-raises ValueChangeEvent with ValueInX1Units in place of the parameter's own event
            // data.
            parameter.ValueChangeEvent += new EventHandler<NumericParameter.ValueChangeEventArgs>(this.parameter_ValueChangeEvent);
        }

        private void parameter_ValueChangeEvent(object sender, NumericParameter.ValueChangeEventArgs e)
        {
            this.RaiseOnValueChange(this.ValueInX1Units);
        }

        /// <summary>
        /// A NotValid entry surfaces from Terminate as an InvalidOperationException and is
        /// swallowed here, so the caller sees no error. A FormatException from parsing is rethrown
        /// to the caller.
        /// </summary>
        public void SetValue(string userEntryString, ConvertToNumeric.UnitsMultiplier unitsMultiplier)
        {
            try
            {
                this.Terminate(userEntryString, unitsMultiplier);
            }
            catch (System.InvalidOperationException)
            {
            }
            catch (FormatException exception)
            {
                throw exception;
            }
        }

        private void Terminate(string userEntryString, ConvertToNumeric.UnitsMultiplier unitsMultiplier)
        {
            try
            {
                double enteredValue = ConvertToNumeric.StringToNumeric(userEntryString, unitsMultiplier);
                // The entered number is converted to base units according to the parameter's Type
                // before the range check in SetValue.
                double valueInBaseUnits = this.numericParameter.GetBaseUnitsValue(this.numericParameter.Type, enteredValue);
                NumericParameter.Error error = this.numericParameter.SetValue(valueInBaseUnits);
                if (error != NumericParameter.Error.None)
                {
                    // Overflow stores Max and Underflow stores Min, so an out-of-range entry is
                    // clamped instead of failing. Error values other than these and NotValid are
                    // ignored.
                    if (error == NumericParameter.Error.Overflow)
                    {
                        this.numericParameter.SetValue(this.numericParameter.Max);
                    }
                    else if (error == NumericParameter.Error.Underflow)
                    {
                        this.numericParameter.SetValue(this.numericParameter.Min);
                    }
                    else if (error == NumericParameter.Error.NotValid)
                    {
                        throw new System.InvalidOperationException("NotValid");
                    }
                }
            }
            catch (FormatException exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Converts the stored base-units value back into X1 units according to the parameter's
        /// Type. This is the value that ValueChangeEvent carries.
        /// </summary>
        public double ValueInX1Units =>
            this.numericParameter.GetX1UnitsValue(this.numericParameter.Type, this.numericParameter.Value);

        public double ValueInBaseUnits =>
            this.numericParameter.Value;

        public NumericParameter.ParameterType Type =>
            this.numericParameter.Type;

        public int Identifier =>
            this.numericParameter.Identifier;

        public string Label =>
            this.numericParameter.Label;

        public enum GuiActionEnum
        {
            ZoomInON = 0,
            ZoomInOFF = 1,
            ZoomOutON = 2,
            ZoomOutOFF = 3,
            MarkerON = 4,
            MarkerOFF = 5
        }
    }
}
