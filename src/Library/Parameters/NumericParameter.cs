/*
 * Represents a numeric setting with raw range limits, an optional validation hook, an optional
 * coupling hook and a change event tagged with where the change came from. Every write goes
 * through SetValue. It rejects values outside Min..Max, then asks Validate, then calls Couple,
 * stores the value and raises ValueChangeEvent, and it reports the outcome as an Error code.
 * GetBaseUnitsValue and GetX1UnitsValue convert a number between x1 units and base units of a
 * given ParameterType through the Library.Units helpers.
 */
using System;
using System.Xml.Serialization;
using Library.Units;

namespace Library.Parameters
{
    public class NumericParameter
    {
        public delegate bool ValidateDelegate(double newValue);
        /// <summary>
        /// XmlSerializer cannot write delegates, so both hook fields are kept out of the XML form
        /// of the parameter.
        /// </summary>
        [XmlIgnore]
        public ValidateDelegate Validate = null;
        public delegate void CoupleDelegate(double newValue);
        [XmlIgnore]
        public CoupleDelegate Couple = null;

        public String Label = "Param";

        private double mValue;

        //Raw Values
        public double Min = double.MinValue;
        public double Max = double.MaxValue;
        public double Increment = 1;

        //Values in user units
        public double Step = 1;
        public double StepMin;
        public double StepMax;

        //Type of the parameter
        public ParameterType Type = ParameterType.Unitless;

        public int Identifier;

        /// <summary>
        /// The base SetValue produces only None, Underflow, Overflow or NotValid; it never produces
        /// SetToMaximum or SetToMinimum.
        /// </summary>
        public enum Error
        {
            None,
            SetToMaximum,
            SetToMinimum,
            Overflow,
            Underflow,
            NotValid
        }
        /// <summary>
        /// Carried through SetValue into the event arguments so handlers can tell where a change
        /// came from. The one-argument SetValue, and so the Value setter, always uses Local.
        /// </summary>
        public enum ValueChangeSource
        {
            Local,
            Remote,
            Calibration,
            Coupled
        }

        /// <summary>
        /// Setting it goes through SetValue, so range checks, validation, coupling and the event
        /// always apply.
        /// </summary>
        public double Value
        {
            get { return mValue; }
            set { SetValue(value); }
        }

        public class ValueChangeEventArgs : EventArgs
        {
            public double Value;
            public ValueChangeSource ChangeSource;

            public ValueChangeEventArgs(ValueChangeSource ChangeSource, double NewValue)
            {
                this.Value = NewValue;
                this.ChangeSource = ChangeSource;
            }
        }
        public event EventHandler<ValueChangeEventArgs> ValueChangeEvent;

        /// <summary>
        /// Handlers run synchronously on the thread that called SetValue, so a slow handler delays
        /// the caller.
        /// </summary>
        public void RaiseOnValueChange(ValueChangeSource ChangeSource, double Value)
        {
            //If the changed value event is null, do nth
            if (ValueChangeEvent != null)
            {
                //Create a set of event arguments and call the event
                ValueChangeEventArgs EventComponents = new ValueChangeEventArgs(ChangeSource, Value);
                ValueChangeEvent(this, EventComponents);
            }
        }

        /// <summary>
        /// The Value setter calls this virtual overload, so an override in a derived class also
        /// governs plain property writes.
        /// </summary>
        public virtual Error SetValue(double newValue)
        {
            return SetValue(ValueChangeSource.Local, newValue);
        }
        
        /// <summary>
        /// Example with Min = 0 and Max = 10. SetValue(12) returns Overflow and SetValue(-1)
        /// returns Underflow, and neither changes the value or raises the event. SetValue(5) with
        /// no Validate returns None, stores 5 and raises the event with the given source. Values
        /// exactly equal to Min or Max are accepted because the checks are strict.
        /// </summary>
        public virtual Error SetValue(ValueChangeSource changeSource, double newValue)
        {
            Error Status = Error.None;

            if (newValue < Min) Status = Error.Underflow;
            else if (newValue > Max) Status = Error.Overflow;
            else
            {
                bool ValueIsValid = true;
                if (Validate != null) ValueIsValid = Validate(newValue);
                if (ValueIsValid)
                {
                    // Couple is handed the new value before it is stored, so reading Value inside
                    // it still gives the previous value.
                    if (Couple != null) Couple(newValue);
                    mValue = newValue;
                    RaiseOnValueChange(changeSource, Value);
                }

                else
                {
                    // A rejected value leaves mValue as it was and raises no event.
                    Status = Error.NotValid;
                }
            }

            return Status;
        }

        /// <summary>
        /// Turns a value in x1 units of the given type into base units by calling the matching
        /// Units helper. Unitless, Percent and any type without a case come back unchanged. The
        /// method reads no instance field, so the caller's type need not match this parameter's
        /// Type.
        /// </summary>
        public double GetBaseUnitsValue(ParameterType parameterType, double x1Value)
        {
            switch (parameterType)
            {
                case ParameterType.Degree:
                    {
                        return DegreeUnits.Deg(x1Value);
                    }
                case ParameterType.Frequency:
                    {
                        return FrequencyUnits.Hz(x1Value);
                    }
                case ParameterType.LinearPower:
                    {
                        return LevelUnits.V(x1Value);
                    }
                case ParameterType.LogPower:
                    {
                        return LevelUnits.dBm(x1Value);
                    }
                case ParameterType.LogPowerdBuV:
                    {
                        return LevelUnits.dBuV(x1Value);
                    }
                case ParameterType.LogPowerRelative:
                    {
                        return LevelUnits.dB(x1Value);
                    }
                case ParameterType.Time:
                    {
                        return TimeUnits.s(x1Value);
                    }
                case ParameterType.Kelvin:
                    {
                        return KelvinUnits.Kel(x1Value);
                    }
                case ParameterType.Unitless:
                case ParameterType.Percent:
                default:
                    {
                        return x1Value;
                    }
            }
        }

        /// <summary>
        /// Reverse of GetBaseUnitsValue: base units back to x1 units, through the matching To
        /// helper. Unitless, Percent and any type without a case pass through unchanged, as in the
        /// forward direction.
        /// </summary>
        public double GetX1UnitsValue(ParameterType parameterType, double baseValue)
        {
            switch (parameterType)
            {
                case ParameterType.Degree:
                    {
                        return DegreeUnits.ToDeg(baseValue);
                    }
                case ParameterType.Frequency:
                    {
                        return FrequencyUnits.ToHz(baseValue);
                    }
                case ParameterType.LinearPower:
                    {
                        return LevelUnits.ToV(baseValue);
                    }
                case ParameterType.LogPower:
                    {
                        return LevelUnits.TodBm(baseValue);
                    }
                case ParameterType.LogPowerdBuV:
                    {
                        return LevelUnits.TodBuV(baseValue);
                    }
                case ParameterType.LogPowerRelative:
                    {
                        return LevelUnits.TodB(baseValue);
                    }
                case ParameterType.Time:
                    {
                        return TimeUnits.Tos(baseValue);
                    }
                case ParameterType.Kelvin:
                    {
                        return KelvinUnits.ToKel(baseValue);
                    }
                case ParameterType.Unitless:
                case ParameterType.Percent:
                default:
                    {
                        return baseValue;
                    }
            }
        }

        public enum ParameterType
        {
            Frequency,
            LogPower,
            LinearPower,
            LogPowerdBuV,
            LogPowerRelative,
            Time,
            Unitless,
            Degree,
            Percent,
            Kelvin
        }
    }
}
