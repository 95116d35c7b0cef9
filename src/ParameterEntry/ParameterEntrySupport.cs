/*
 * Creates a ParameterEntryControl inside a GroupBox or Panel and lays out its title label, numeric
 * text box and units label. Two overloads take explicit points and sizes. The other two read the
 * geometry from a ParameterEntryControlProperties object, then hide the chosen parts, open the
 * numeric parameter, copy the formatting options and refresh the displayed value. Each method adds
 * the new control to the container before laying it out and returns it already parented. The
 * GroupBox and Panel versions of each pair differ only in the container type, and every units
 * label is placed 5 pixels right of the text box's right edge.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ParameterEntry
{
    /// <summary>
    /// Holds only static factory overloads and keeps no fields, so no state carries over from one
    /// call to the next and every returned control is independent.
    /// </summary>
    internal static class ParameterEntrySupport
    {
        //Creation Functions
        /////////////////////////////////////////////////////////////////////////////
        #region create control functions

        //This function creates the parameter entry control.
        //***************************************************
        public static ParameterEntryControl CreatParameterEntryControl(GroupBox parentGroupBox,
            Point controlLocation, Size controlSize,
            Point labelLocation, Size labelSize,
            Point textboxLocation, Size textBoxSize)
        {
            // Adding the control to parentGroupBox makes the group box its parent, so
            // controlLocation is measured from the group box's client area. For example, (10, 20)
            // puts the control's top-left corner 10 pixels right and 20 pixels down inside the
            // box.
            ParameterEntryControl parameterEntryControl = new ParameterEntryControl();
            parentGroupBox.Controls.Add(parameterEntryControl);

            //Adjust the size and position of the control.
            parameterEntryControl.Size = new Size(controlSize.Width, controlSize.Height);
            parameterEntryControl.Location = new Point(controlLocation.X, controlLocation.Y);

            //Adjust the size and position of the title label.
            parameterEntryControl.TitleLabel.Location = new Point(labelLocation.X, labelLocation.Y);
            parameterEntryControl.TitleLabel.Size = new Size(labelSize.Width, labelSize.Height);
            // Each child label and the text box gets its own new 10-point regular Font object, so
            // changing one font later does not affect the others.
            parameterEntryControl.TitleLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                   FontStyle.Regular);

            //Adjust the size and position of the numeric entry textbox.
            parameterEntryControl.NumericEntryTextBox.Location = new Point(textboxLocation.X,
                                                                          textboxLocation.Y);
            parameterEntryControl.NumericEntryTextBox.Size = new Size(textBoxSize.Width,
                                                                      textBoxSize.Height);
            parameterEntryControl.NumericEntryTextBox.Font = new Font("Microsoft Sans Serif", 10F,
                                                                           FontStyle.Regular);

            //Adjust the size and position of the units label.
            parameterEntryControl.UnitsLabel.Location = new Point(textboxLocation.X +
                                                                  textBoxSize.Width + 5,
                                                                  labelLocation.Y);
            // The units label's X is textboxLocation.X + textBoxSize.Width + 5, and its Y is the
            // title label's Y, so it sits on the title's row. With a text box at X 120 and width
            // 80, the units label starts at X 205. It reuses labelSize, so it is exactly as large
            // as the title label.
            parameterEntryControl.UnitsLabel.Size = new Size(labelSize.Width, labelSize.Height);
            parameterEntryControl.UnitsLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                  FontStyle.Regular);

            // The control is already in parentGroupBox.Controls, so the caller only needs the
            // reference to read or change it.
            return parameterEntryControl;
        }

        /// <summary>
        /// Follows the GroupBox overload step by step, but uses a Panel as the parent. Layout
        /// changes made in one overload must be repeated here to keep the two consistent.
        /// </summary>
        public static ParameterEntryControl CreatParameterEntryControl(Panel panel,
            Point controlLocation, Size controlSize,
            Point labelLocation, Size labelSize,
            Point textboxLocation, Size textBoxSize)
        {
            // Becomes a child of panel at once, so controlLocation is measured from the panel's
            // client area.
            ParameterEntryControl parameterEntryControl = new ParameterEntryControl();
            panel.Controls.Add(parameterEntryControl);

            //Adjust the size and position of the control.
            parameterEntryControl.Size = new Size(controlSize.Width, controlSize.Height);
            parameterEntryControl.Location = new Point(controlLocation.X, controlLocation.Y);

            //Adjust the size and position of the title label.
            parameterEntryControl.TitleLabel.Location = new Point(labelLocation.X, labelLocation.Y);
            parameterEntryControl.TitleLabel.Size = new Size(labelSize.Width, labelSize.Height);
            parameterEntryControl.TitleLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                   FontStyle.Regular);

            //Adjust the size and position of the numeric entry textbox.
            parameterEntryControl.NumericEntryTextBox.Location = new Point(textboxLocation.X,
                                                                          textboxLocation.Y);
            parameterEntryControl.NumericEntryTextBox.Size = new Size(textBoxSize.Width,
                                                                      textBoxSize.Height);
            parameterEntryControl.NumericEntryTextBox.Font = new Font("Microsoft Sans Serif", 10F,
                                                                           FontStyle.Regular);

            //Adjust the size and position of the units label.
            parameterEntryControl.UnitsLabel.Location = new Point(textboxLocation.X +
                                                                  textBoxSize.Width + 5,
                                                                  labelLocation.Y);
            // Same rule as the GroupBox overload: the units label goes 5 pixels past the text
            // box's right edge, at the title label's Y and with the title label's size.
            parameterEntryControl.UnitsLabel.Size = new Size(labelSize.Width, labelSize.Height);
            parameterEntryControl.UnitsLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                  FontStyle.Regular);

            return parameterEntryControl;
        }
        //***************************************************

        //This function creats a parameter entry control with a user pre-defined size
        //and location.
        public static ParameterEntryControl CreatParameterEntryControl(GroupBox groupBox,
            ParameterEntryControlProperties controlProperties)
        {
            //Generate a new control.
            ParameterEntryControl parameterEntryControl = new ParameterEntryControl();
            // From here on, every position, size, visibility flag and formatting option comes from
            // controlProperties, and none of these values is range-checked before it is applied.
            groupBox.Controls.Add(parameterEntryControl);

            //Adjust the size and position of the control.
            parameterEntryControl.Size = new Size(controlProperties.ControlSize.Width,
                                                  controlProperties.ControlSize.Height);
            parameterEntryControl.Location = new Point(controlProperties.ControlLocation.X,
                                                       controlProperties.ControlLocation.Y);

            //Adjust the size and position of the title label.
            parameterEntryControl.TitleLabel.Location = new Point(
                controlProperties.LabelLocation.X, controlProperties.LabelLocation.Y);
            parameterEntryControl.TitleLabel.Size = new Size(controlProperties.LabelSize.Width,
                                                             controlProperties.LabelSize.Height);

            parameterEntryControl.TitleLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                   FontStyle.Regular);

            //Adjust the size and position of the numeric entry textbox.
            parameterEntryControl.NumericEntryTextBox.Location =
                new Point(controlProperties.TextBoxLocation.X,
                          controlProperties.TextBoxLocation.Y);
            parameterEntryControl.NumericEntryTextBox.Size =
                new Size(controlProperties.TextBoxSize.Width,
                         controlProperties.TextBoxSize.Height);

            parameterEntryControl.NumericEntryTextBox.Font = new Font("Microsoft Sans Serif", 10F,
                                                                           FontStyle.Regular);

            //Adjust the size and position of the units label.
            parameterEntryControl.UnitsLabel.Location = new Point(
                controlProperties.TextBoxLocation.X + controlProperties.TextBoxSize.Width + 5,
                controlProperties.TextBoxLocation.Y);

            // Unlike the explicit-geometry overloads, this units label takes its Y from
            // TextBoxLocation rather than from the title label. With TextBoxLocation (120, 30) and
            // TextBoxSize 80 wide, it lands at (205, 30). Its size still copies LabelSize.
            parameterEntryControl.UnitsLabel.Size = new Size(controlProperties.LabelSize.Width,
                                                            controlProperties.LabelSize.Height);
            parameterEntryControl.UnitsLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                  FontStyle.Regular);

            //---make invisible if needed---

            //title label.
            if (controlProperties.IsTitleLabelHide)
            {
                // Hide only clears visibility. The location and size assigned above stay in place,
                // so showing the part again later restores it where it was laid out.
                parameterEntryControl.TitleLabel.Hide();
            }

            //textbox.
            if (controlProperties.IsTextBoxHide)
            {
                // The text box is hidden the same way, keeping its assigned position and size.
                parameterEntryControl.NumericEntryTextBox.Hide();
            }

            //Status Message
            if (controlProperties.IsMessageLabelHide)
            {
                // MessageLabel is never positioned by this method, so only its visibility is
                // affected here.
                parameterEntryControl.MessageLabel.Hide();
            }

            //close button.
            if (controlProperties.IsCloseButtonHide)
            {
                // CloseButton is also left at its own layout, and only its visibility is changed.
                parameterEntryControl.CloseButton.Hide();
            }

            //Units
            if (controlProperties.IsUnitHide)
            {
                // Hiding the units label leaves the gap after the text box empty, because no other
                // part is moved to fill it.
                parameterEntryControl.UnitsLabel.Hide();
            }

            //numerica paramter.
            parameterEntryControl.Open(controlProperties.NumericParameter);
            // DecimalPlaces, DisplayUnits and the separator and significant-digit flags are copied
            // after Open. RefreshParameterValueDisplay is called only after all of them are set,
            // so the refresh sees the final settings rather than those in effect while Open ran.
            parameterEntryControl.ParameterFormat.DecimalPlaces = controlProperties.DecimalPlaces;

            parameterEntryControl.DisplayUnits = controlProperties.DisplayUnits;

            // The three formatting flags are copied as they stand from controlProperties.
            parameterEntryControl.ParameterFormat.FractionalThousandsSeperator = controlProperties.FractionalThousandsSeperator;
            parameterEntryControl.ParameterFormat.IntegralThousandsSeperator = controlProperties.IntegralThousandsSeperator;
            parameterEntryControl.ParameterFormat.SignificantDigitsOnly = controlProperties.SignificantDigitsOnly;

            //refresh.
            parameterEntryControl.RefreshParameterValueDisplay();

            //return the control.
            return parameterEntryControl;
        }

        /// <summary>
        /// Matches the GroupBox properties overload line for line, but uses a Panel parent. Keep
        /// any change to layout, visibility or formatting identical in both.
        /// </summary>
        public static ParameterEntryControl CreatParameterEntryControl(Panel panel,
            ParameterEntryControlProperties controlProperties)
        {
            //Generate a new control.
            ParameterEntryControl parameterEntryControl = new ParameterEntryControl();
            // The control joins panel.Controls first, so ControlLocation is measured in the
            // panel's coordinates.
            panel.Controls.Add(parameterEntryControl);

            //Adjust the size and position of the control.
            parameterEntryControl.Size = new Size(controlProperties.ControlSize.Width,
                                                  controlProperties.ControlSize.Height);
            parameterEntryControl.Location = new Point(controlProperties.ControlLocation.X,
                                                       controlProperties.ControlLocation.Y);

            //Adjust the size and position of the title label.
            parameterEntryControl.TitleLabel.Location = new Point(
                controlProperties.LabelLocation.X, controlProperties.LabelLocation.Y);
            parameterEntryControl.TitleLabel.Size = new Size(controlProperties.LabelSize.Width,
                                                             controlProperties.LabelSize.Height);

            parameterEntryControl.TitleLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                   FontStyle.Regular);

            //Adjust the size and position of the numeric entry textbox.
            parameterEntryControl.NumericEntryTextBox.Location =
                new Point(controlProperties.TextBoxLocation.X,
                          controlProperties.TextBoxLocation.Y);
            parameterEntryControl.NumericEntryTextBox.Size =
                new Size(controlProperties.TextBoxSize.Width,
                         controlProperties.TextBoxSize.Height);

            parameterEntryControl.NumericEntryTextBox.Font = new Font("Microsoft Sans Serif", 10F,
                                                                           FontStyle.Regular);

            //Adjust the size and position of the units label.
            parameterEntryControl.UnitsLabel.Location = new Point(
                controlProperties.TextBoxLocation.X + controlProperties.TextBoxSize.Width + 5,
                controlProperties.TextBoxLocation.Y);

            // As in the GroupBox version, the units label uses TextBoxLocation.Y and LabelSize,
            // and is offset 5 pixels past the text box's width.
            parameterEntryControl.UnitsLabel.Size = new Size(controlProperties.LabelSize.Width,
                                                            controlProperties.LabelSize.Height);
            parameterEntryControl.UnitsLabel.Font = new Font("Microsoft Sans Serif", 10F,
                                                                  FontStyle.Regular);

            //---make invisible if needed---

            //title label.
            if (controlProperties.IsTitleLabelHide)
            {
                // Hidden parts keep the geometry assigned above, so they can be shown again
                // without being laid out a second time.
                parameterEntryControl.TitleLabel.Hide();
            }

            //textbox.
            if (controlProperties.IsTextBoxHide)
            {
                parameterEntryControl.NumericEntryTextBox.Hide();
            }

            //Status Message
            if (controlProperties.IsMessageLabelHide)
            {
                parameterEntryControl.MessageLabel.Hide();
            }

            //close button.
            if (controlProperties.IsCloseButtonHide)
            {
                parameterEntryControl.CloseButton.Hide();
            }

            //Units
            if (controlProperties.IsUnitHide)
            {
                parameterEntryControl.UnitsLabel.Hide();
            }

            //numerica paramter.
            parameterEntryControl.Open(controlProperties.NumericParameter);
            // Formatting is applied after Open, in the same order as the GroupBox version, so the
            // final refresh uses these values.
            parameterEntryControl.ParameterFormat.DecimalPlaces = controlProperties.DecimalPlaces;

            parameterEntryControl.DisplayUnits = controlProperties.DisplayUnits;

            parameterEntryControl.ParameterFormat.FractionalThousandsSeperator = controlProperties.FractionalThousandsSeperator;
            parameterEntryControl.ParameterFormat.IntegralThousandsSeperator = controlProperties.IntegralThousandsSeperator;
            parameterEntryControl.ParameterFormat.SignificantDigitsOnly = controlProperties.SignificantDigitsOnly;

            //refresh.
            parameterEntryControl.RefreshParameterValueDisplay();

            //return the control.
            return parameterEntryControl;
        }
        #endregion create control functions
}
}
