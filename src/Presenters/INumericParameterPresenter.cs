using System;
using System.Windows.Forms;

using Library.Parameters;
using Library.ParameterFormatting;
using static Library.ParameterFormatting.ConvertToNumeric;
using static Library.ParameterFormatting.FormatNumeric;

namespace Presenters
{
    /// <summary>
    /// Wraps a single numeric parameter for the UI. Values are stored so that they can be read
    /// either in X1 units or in base units.
    /// </summary>
    interface INumericParameterPresenter
    {
        /// <summary>
        /// invoked when value of the parameter is changed via SetValue
        /// </summary>
        event EventHandler<ValueChangeEventArgs> ValueChangeEvent;

        /// <summary>
        /// Sets the value of this parameter as specified by the string and unitsmultiplier
        /// </summary>
        /// <param name="userEntryString"></param>
        /// <param name="unitsMultiplier"></param>
        void SetValue(string userEntryString, UnitsMultiplier unitsMultiplier);

        /// <summary>
        /// Gets the value of this numeric parameter in X1 units
        /// </summary>
        double ValueInX1Units { get; }

        /// <summary>
        /// Gets the value of this numeric parameter in baseUnits
        /// </summary>
        double ValueInBaseUnits { get; }

        /// <summary>
        /// Gets the parameter type of this numeric parameter
        /// </summary>
        NumericParameter.ParameterType Type { get; }

        /// <summary>
        /// Gets the identifier of this numeric parameter
        /// </summary>
        int Identifier { get; }

        /// <summary>
        /// Gets the label of this numeric parameter
        /// </summary>
        string Label { get; }

    }
}
