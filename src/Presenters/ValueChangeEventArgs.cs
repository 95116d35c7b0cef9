/*
 * Carries one new double value, held in a public field that the constructor sets.
 */
using System;

namespace Presenters
{
    public class ValueChangeEventArgs : EventArgs
    {
        public double Value;
        public ValueChangeEventArgs(double NewValue)
        {
            this.Value = NewValue;
        }
    }
}
