/*
 * Holds layout and display settings for a parameter entry control as plain get/set state with no
 * validation or side effects. It keeps positions and sizes for the control, title label, text box
 * and units label, along with number-formatting options, visibility flags and a numeric presenter
 * reference. Every Point and Size starts at (0,0), so a consumer reading them before they are set
 * gets an empty layout placed at the origin.
 */
using System.Drawing;
using Presenters;
using Library.ParameterFormatting;

namespace ParameterEntry
{
  internal class ParameterEntryControlProperties :  IParameterEntryControlProperties
  {
    private Point controlLocation = new Point(0,0);
    public Point ControlLocation
    {
      get { return controlLocation; }
      set { controlLocation = value; }
    }

    private Size controlSize = new Size(0, 0);
    public Size ControlSize
    {
      get { return controlSize; }
      set { controlSize = value; }
    }

    #region "Label - Title - Properties"
    private Point labelLocation = new Point(0,0);
    public Point LabelLocation
    {
      get { return labelLocation; }
      set { labelLocation = value; }
    }

    private Size labelSize = new Size(0, 0);
    public Size LabelSize
    {
      get { return labelSize; }
      set { labelSize = value; }
    }
    #endregion

    #region "TextBox Properties"
    private Point textBoxLocation = new Point(0,0);
    public Point TextBoxLocation
    {
      get { return textBoxLocation; }
      set { textBoxLocation = value; }
    }

    private Size textBoxSize = new Size(0,0);
    public Size TextBoxSize
    {
      get {return textBoxSize; }
      set {textBoxSize = value; }
    }
    #endregion

    #region "Units Label - Properties"
    private Point unitsLocation = new Point(0,0);
    public Point UnitsLocation
    {
      get { return unitsLocation; }
      set { unitsLocation = value; }
    }

    private Size unitsSize = new Size(0,0);
    public Size UnitsSize
    {
      get { return unitsSize; }
      set { unitsSize = value; }
    }
    #endregion

    /// <summary>
    /// Defaults to 12, unlike the 9 that a new FormatNumeric starts with; any int is stored as
    /// given, including zero or negatives.
    /// </summary>
    private int decimalPlaces = 12;
    public int DecimalPlaces
    {
      get { return decimalPlaces; }
      set { decimalPlaces = value; }
    }
    
    private ConvertToNumeric.UnitsMultiplier displayUnits = ConvertToNumeric.UnitsMultiplier.G;
    public ConvertToNumeric.UnitsMultiplier DisplayUnits
    {
      get { return displayUnits; }
      set { displayUnits = value; }
    }

    /// <summary>
    /// Null until assigned; nothing in this class creates the presenter.
    /// </summary>
    public NumericParameterPresenter NumericParameter { get; set; }

    /// <summary>
    /// Auto-properties start at their type defaults: false here, unlike the true a new
    /// FormatNumeric uses, and the two separator properties below start at None (value 0) rather
    /// than the Comma that FormatNumeric uses for the integral side.
    /// </summary>
    public bool SignificantDigitsOnly { get; set; }

    public bool IsTitleLabelHide { get; set; }

    public bool IsTextBoxHide { get; set; }

    public bool IsMessageLabelHide { get; set; }

    public bool IsUnitHide { get; set; }

    public bool IsCloseButtonHide { get; set; }

    public FormatNumeric.ThousandsSeperators FractionalThousandsSeperator { get; set; }

    public FormatNumeric.ThousandsSeperators IntegralThousandsSeperator { get; set; }
  }
}
