/*
 * Holds one value of type T behind optional hooks. A write through Value or SetValue first asks
 * Validate. If Validate accepts the value, or is unset, Couple is called with the new value, the
 * value is stored, and ValueChangeEvent is raised. Validate and Couple carry XmlIgnore, so
 * XmlSerializer does not try to write the delegates.
 */
using System;
using System.Xml.Serialization;

namespace Library.Parameters
{
    public class GenericParameter<T>
    {
        private T m_Value;

        private void Add(T input)
        {
        }

        public class ValueChangeEventArgs : EventArgs
        {
            public T Value;

            public ValueChangeEventArgs(T value)
            {
                this.Value = value;
            }
        }

        public delegate bool ValidateDelegate(T newValue);
        [XmlIgnore]
        public ValidateDelegate Validate;
        public delegate void CoupleDelegate(T newValue);
        [XmlIgnore]
        public CoupleDelegate Couple;

        public int Identifier;

        public GenericParameter()
        {
            Validate = null;
            Couple = null;
        }

        public T Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// Returns true when the value was accepted. On rejection the stored value stays the same
        /// and no event fires. Couple runs before the store, so anything it does that reads Value
        /// still sees the old value.
        /// </summary>
        public bool SetValue(T newValue)
        {
            bool valueIsValid = true;
            if (Validate != null)
            {
                valueIsValid = Validate(newValue);
            }
            if (valueIsValid)
            {
                if (Couple != null)
                {
                    Couple(newValue);
                }
                m_Value = newValue;
                RaiseOnValueChange(newValue);
            }

            return valueIsValid;
        }

        public event EventHandler<ValueChangeEventArgs> ValueChangeEvent;

        /// <summary>
        /// Handlers run on the caller's thread before SetValue returns.
        /// </summary>
        public void RaiseOnValueChange(T value)
        {
            //If the changed value event is null, do nth
            if (ValueChangeEvent != null)
            {
                //Create a set of event arguments and call the event
                ValueChangeEventArgs eventComponents = new ValueChangeEventArgs(value);
                ValueChangeEvent(this, eventComponents);
            }
        }
    }
}
