/*
 * Builds a fixed-size setup form at run time that holds six numeric entry controls and an OK
 * button, each entry tied to one parameter taken from the ParameterAccess object passed to the
 * constructor. The constructor first runs InitializeComponent, which sets the window size, icon
 * and title. It then calls CreateFormComponents, which creates a panel, puts the button on it and
 * creates each entry with that panel passed as its container. The entries are stacked down the
 * panel in 55-pixel steps, and the OK button only closes the form.
 */
using System;
using System.Windows.Forms;
using ParameterEntry;
using Presenters;

namespace ColdplayUncertaintyCalculator
{
    public partial class CalSetup : Form
    {
        
        /// <summary>
        /// InitializeComponent must run before CreateFormComponents so the form's fixed size and
        /// title are in place before the runtime panel is added. If parameterAccessObj is null, the
        /// first parameter read in CreateFormComponents throws a NullReferenceException.
        /// </summary>
        public CalSetup(ParameterAccess parameterAccessObj)
        {
          InitializeComponent();
          CreateFormComponents(parameterAccessObj);
           
        }
        /// <summary>
        /// Each call creates a new Panel and OkButton and adds them to the form, so a second call
        /// would add a second set and leave the fields pointing at the newest controls.
        /// </summary>
        public void CreateFormComponents(ParameterAccess parameterAccessObj)
        {
            Panel = new Panel();
            OkButton = new Button();
            // The button is placed on the panel, so its location is relative to the panel and not
            // to the form.
            Panel.Controls.Add(OkButton);
            Panel.Location = new System.Drawing.Point(13, 13);
            Panel.Name = "Panel";
            Panel.Size = new System.Drawing.Size(453, 400);
            Panel.TabIndex = 0;
            // The x of 377 plus the width of 75 gives 452, which right-aligns the button inside
            // the 453-wide panel. The y of 329 puts it just below the last entry, which ends at
            // 275 + 48 = 323.
            OkButton.Location = new System.Drawing.Point(377, 329);
            OkButton.Name = "OkButton";
            OkButton.Size = new System.Drawing.Size(75, 23);
            OkButton.TabIndex = 0;
            OkButton.Text = "OK";
            OkButton.UseVisualStyleBackColor = true;
            // Clicking the button runs OkButton_Click, the only event this form wires up.
            OkButton.Click += new System.EventHandler(this.OkButton_Click);

            // The panel is added to the form before any entry is created. Every entry below
            // receives this panel as its container.
            this.Controls.Add(Panel);

            // All six entries share the same control, label and text box sizes, and only
            // ControlLocation moves them. Each control is 48 pixels high, and each step is 55
            // pixels, which leaves a 7-pixel gap, so the tops fall at 0, 55, 110, 165, 220 and
            // 275.
            ParameterEntryControlProperties ReceiverMatchEntryControlProperties = new ParameterEntryControlProperties();
            ReceiverMatchEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 0);
            ReceiverMatchEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            // Label and text box positions are relative to the entry control. The 17-pixel label
            // sits at the top, and the text box starts at y 18, just below it, indented 3 pixels.
            ReceiverMatchEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            ReceiverMatchEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            ReceiverMatchEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            ReceiverMatchEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            // Every entry uses the x1 units multiplier. Only DecimalPlaces differs between them: 1
            // for the first four, 3 for the power sensor accuracy entry and 2 for the compression
            // point entry.
            ReceiverMatchEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            ReceiverMatchEntryControlProperties.DecimalPlaces = 1;
            // The message label and close button are hidden on all six entries, so the form's OK
            // button is the only way to close it from its own controls.
            ReceiverMatchEntryControlProperties.IsMessageLabelHide = true;
            ReceiverMatchEntryControlProperties.IsCloseButtonHide = true;
            // The entry is handed the ReceiverMatch parameter object from parameterAccessObj
            // rather than a plain number.
            ReceiverMatchEntryControlProperties.NumericParameter = parameterAccessObj.ReceiverMatch;

            // The returned control is stored in the field declared in the designer half of this
            // partial class.
            ReceiverMatchParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel,
                ReceiverMatchEntryControlProperties);

            // The second entry sits at y 55, one step below the first, and is bound to
            // PowerSensorMatch.
            ParameterEntryControlProperties PowerSensorMatchEntryControlProperties = new ParameterEntryControlProperties();
            PowerSensorMatchEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 55);
            PowerSensorMatchEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            PowerSensorMatchEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            PowerSensorMatchEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            PowerSensorMatchEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            PowerSensorMatchEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            PowerSensorMatchEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            PowerSensorMatchEntryControlProperties.DecimalPlaces = 1;
            PowerSensorMatchEntryControlProperties.IsMessageLabelHide = true;
            PowerSensorMatchEntryControlProperties.IsCloseButtonHide = true;
            PowerSensorMatchEntryControlProperties.NumericParameter = parameterAccessObj.PowerSensorMatch; 

            PowerSensorMatchParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel, PowerSensorMatchEntryControlProperties);

            // This field is named for a source match coefficient, but its entry is bound to
            // parameterAccessObj.SourceMatch.
            ParameterEntryControlProperties SourceMatchCoeffEntryControlProperties = new ParameterEntryControlProperties();
            SourceMatchCoeffEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 110);
            SourceMatchCoeffEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            SourceMatchCoeffEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            SourceMatchCoeffEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            SourceMatchCoeffEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            SourceMatchCoeffEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            SourceMatchCoeffEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            SourceMatchCoeffEntryControlProperties.DecimalPlaces = 1;
            SourceMatchCoeffEntryControlProperties.IsMessageLabelHide = true;
            SourceMatchCoeffEntryControlProperties.IsCloseButtonHide = true;
            SourceMatchCoeffEntryControlProperties.NumericParameter = parameterAccessObj.SourceMatch;

            SourceMatchCoeffParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel, SourceMatchCoeffEntryControlProperties);

            // The fourth entry sits at y 165 and is bound to RCVRCalPowerLevel.
            ParameterEntryControlProperties ReceiverCalPowerLevelEntryControlProperties = new ParameterEntryControlProperties();
            ReceiverCalPowerLevelEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 165);
            ReceiverCalPowerLevelEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            ReceiverCalPowerLevelEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            ReceiverCalPowerLevelEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            ReceiverCalPowerLevelEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            ReceiverCalPowerLevelEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            ReceiverCalPowerLevelEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            ReceiverCalPowerLevelEntryControlProperties.DecimalPlaces = 1;
            ReceiverCalPowerLevelEntryControlProperties.IsMessageLabelHide = true;
            ReceiverCalPowerLevelEntryControlProperties.IsCloseButtonHide = true;
            ReceiverCalPowerLevelEntryControlProperties.NumericParameter = parameterAccessObj.RCVRCalPowerLevel;

            ReceiverCalPowerLevelParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel, ReceiverCalPowerLevelEntryControlProperties);

            ParameterEntryControlProperties PowerSensorAccuracyEntryControlProperties = new ParameterEntryControlProperties();
            PowerSensorAccuracyEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 220);
            PowerSensorAccuracyEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            PowerSensorAccuracyEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            PowerSensorAccuracyEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            PowerSensorAccuracyEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            PowerSensorAccuracyEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            PowerSensorAccuracyEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            // This entry shows three decimal places, more than any other entry on the form.
            PowerSensorAccuracyEntryControlProperties.DecimalPlaces = 3;
            PowerSensorAccuracyEntryControlProperties.IsMessageLabelHide = true;
            PowerSensorAccuracyEntryControlProperties.IsCloseButtonHide = true;
            PowerSensorAccuracyEntryControlProperties.NumericParameter = parameterAccessObj.PowerSensorAccuracy;
            
            PowerSensorAccuracyParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel, PowerSensorAccuracyEntryControlProperties);

            // The last entry sits at y 275 and shows two decimal places. Its bottom edge at 323
            // sets where the OK button can start.
            ParameterEntryControlProperties Receiver1dBCompressionPointEntryControlProperties = new ParameterEntryControlProperties();
            Receiver1dBCompressionPointEntryControlProperties.ControlLocation = new System.Drawing.Point(0, 275);
            Receiver1dBCompressionPointEntryControlProperties.ControlSize = new System.Drawing.Size(453, 48);
            Receiver1dBCompressionPointEntryControlProperties.LabelLocation = new System.Drawing.Point(0, 0);
            Receiver1dBCompressionPointEntryControlProperties.LabelSize = new System.Drawing.Size(453, 17);
            Receiver1dBCompressionPointEntryControlProperties.TextBoxLocation = new System.Drawing.Point(3, 18);
            Receiver1dBCompressionPointEntryControlProperties.TextBoxSize = new System.Drawing.Size(412, 13);
            Receiver1dBCompressionPointEntryControlProperties.DisplayUnits = Library.ParameterFormatting.ConvertToNumeric.UnitsMultiplier.x1;
            Receiver1dBCompressionPointEntryControlProperties.DecimalPlaces = 2;
            Receiver1dBCompressionPointEntryControlProperties.IsMessageLabelHide = true;
            Receiver1dBCompressionPointEntryControlProperties.IsCloseButtonHide = true;
            Receiver1dBCompressionPointEntryControlProperties.NumericParameter = parameterAccessObj.RCVR1dBCompressionPoint;

            Receiver1dBCompressionPointParameterEntry = ParameterEntrySupport.CreatParameterEntryControl(Panel, Receiver1dBCompressionPointEntryControlProperties);

        }

        /// <summary>
        /// The handler reads nothing from the six entry controls; it only closes the form.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
