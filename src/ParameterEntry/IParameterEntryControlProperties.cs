using System.Windows.Forms;
using System.Drawing;

using Library.Parameters;
using Library.ParameterFormatting;
using static Library.ParameterFormatting.ConvertToNumeric;
using static Library.ParameterFormatting.FormatNumeric;

using Presenters;

namespace ParameterEntry
{
    /// <summary>
    /// Layout and formatting settings for a single parameter entry control. The locations of the
    /// label, textbox and units are relative to the control itself, while ControlLocation is
    /// relative to the parent form.
    /// </summary>
    interface IParameterEntryControlProperties
    {
        /// <summary>
        /// gets and sets the location of the parameter entry control in parent form
        /// </summary>
        Point ControlLocation { get; set; }
        
        /// <summary>
        /// gets and sets the size of the parameter entry control
        /// </summary>
        Size ControlSize { get; set; }
        
        /// <summary>
        /// Gets and sets the location of the title label for the parameter entry control
        /// </summary>
        Point LabelLocation { get; set; }

        /// <summary>
        /// Gets and sets the size of the title label for the entry control
        /// </summary>
        Size LabelSize { get; set; }

        /// <summary>
        /// gets and sets the Location of the parameter entry control textbox
        /// </summary>
        Point TextBoxLocation { get; set; }

        /// <summary>
        /// gets and sets the size of the parameter entry control textbox
        /// </summary>
        Size TextBoxSize { get; set; }

        /// <summary>
        /// gets and sets the location of the units label
        /// </summary>
        Point UnitsLocation { get; set; }

        /// <summary>
        /// gets and sets the size of the units label
        /// </summary>
        Size UnitsSize { get; set; }

        /// <summary>
        /// gets and sets the number of decimal places,
        /// if significant digit only is true, this will be number of SI decimal places
        /// </summary>
        int DecimalPlaces { get; set; }

        /// <summary>
        /// gets and sets units multipler to use for display
        /// </summary>
        UnitsMultiplier DisplayUnits { get; set; }

        /// <summary>
        /// gets and sets the reference to the parameter represented by this entry control
        /// </summary>
        NumericParameterPresenter NumericParameter { get; set; }

        /// <summary>
        /// determines whether display prints to DecimalPlaces or number on significant digits to form SI notation
        /// </summary>
        bool SignificantDigitsOnly { get; set; }

        /// <summary>
        /// gets and sets true if the title label is hide
        /// </summary>
        bool IsTitleLabelHide { get; set; }

        /// <summary>
        /// gets and sets true if the text box is hide
        /// </summary>
        bool IsTextBoxHide { get; set; }

        /// <summary>
        /// gets and sets true if the message label is hide
        /// </summary>
        bool IsMessageLabelHide { get; set; }

        /// <summary>
        /// gets and sets true if the units label is hide
        /// </summary>
        bool IsUnitHide { get; set; }

        /// <summary>
        /// gets and sets true if the close control button is hide
        /// </summary>
        bool IsCloseButtonHide { set; get; }

        /// <summary>
        /// Gets and sets the type of the thousand separator for the fractional part of numeric parameter
        /// </summary>
        ThousandsSeperators FractionalThousandsSeperator { get; set; }

        /// <summary>
        /// Gets and sets the type of the thousand separator for the integral part of numeric parameter
        /// </summary>
        ThousandsSeperators IntegralThousandsSeperator { get; set; }


    }
}
