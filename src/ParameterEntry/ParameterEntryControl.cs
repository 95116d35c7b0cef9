/*
 * Hosts an editor for one numeric parameter. The constructor builds a title label, a
 * NumericTextBox, a units label, a message label and a Close button. Open attaches a
 * NumericParameterPresenter, picks the number format and display units from its type, subscribes
 * to its value changes and shows its value scaled to those units. Edit actions from the text box
 * drive each entry: the first keystroke raises BeginUserEntryEvent, termination writes the text
 * back through the presenter and raises EndUserEntryEvent with an error code, and escape either
 * reverts the text or raises CloseEvent. Close detaches the presenter and blanks the fields, but
 * value display and commit still read the last presenter attached by Open.
 */
#region using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Library.Parameters;
using Library.ParameterFormatting;
using System.Xml.Serialization;
using System.Globalization;

#endregion


namespace ParameterEntry {
	public class ParameterEntryControl : System.Windows.Forms.UserControl {

		public enum DisplayUnitsBehavior {
			Dynamic,
			Constant
		}
		public DisplayUnitsBehavior DisplayUnitsType;

		/// <summary>
		/// Multiplier that shown values are scaled to. It is written through DisplayUnits so the
		/// units label changes with it.
		/// </summary>
		ConvertToNumeric.UnitsMultiplier displayUnits;

		public FormatNumeric ParameterFormat;
		/// <summary>
		/// Presenter supplied by Open. It is null until the first Open and stays assigned after
		/// Close.
		/// </summary>
		Presenters.NumericParameterPresenter parameter;
		bool userTermination;	// True if user provided termination

		public Label TitleLabel;
		public Label MessageLabel;
		public Label UnitsLabel;
		public NumericTextBox NumericEntryTextBox;
		public Button CloseButton;
		public Image parameterEntryBackgroundImage;
		/// <summary>
		/// Guards Close so the value-change handler is removed once per Open and the fields are
		/// cleared only while a parameter is attached.
		/// </summary>
		bool isOpen;
		bool m_UserIncrementActive = false;

		#region Event Handling

		public class BeginUserEntryEventArgs : EventArgs {
			public NumericParameter.ParameterType parameterType;
			public int parameterIdentifier;
		}

		public class EndUserEntryEventArgs : EventArgs {
			public NumericParameter.Error parameterError;
			public int parameterIdentifier;
		}

		public event EventHandler CloseEvent;
		public event EventHandler<BeginUserEntryEventArgs> BeginUserEntryEvent;
		public event EventHandler<EndUserEntryEventArgs>
			EndUserEntryEvent;

		/// <summary>
		/// Each Raise method checks for subscribers first, because invoking an event with no
		/// handlers would throw on the null delegate.
		/// </summary>
		void RaiseCloseEvent() {
			if (CloseEvent != null) {
				CloseEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Passes the presenter's identifier and type so listeners know which kind of parameter the
		/// user has started editing.
		/// </summary>
		void RaiseBeginUserEntryEvent() {
			if (BeginUserEntryEvent != null) {
				BeginUserEntryEventArgs beginUserEntryEventArgs =
					new BeginUserEntryEventArgs();

				beginUserEntryEventArgs.parameterIdentifier =
					parameter.Identifier;
				beginUserEntryEventArgs.parameterType = parameter.Type;

				BeginUserEntryEvent(this, beginUserEntryEventArgs);
			}
		}

		/// <summary>
		/// The error is None after a successful commit or an escape, and NotValid when the
		/// presenter rejected the typed text.
		/// </summary>
		void RaiseEndUserEntryEvent(NumericParameter.Error error) {
			if (EndUserEntryEvent != null) {
				EndUserEntryEventArgs endUserEntryEventArgs = new
					EndUserEntryEventArgs();
				endUserEntryEventArgs.parameterError = error;
				endUserEntryEventArgs.parameterIdentifier =
					parameter.Identifier;
				EndUserEntryEvent(this, endUserEntryEventArgs);
			}
		}
		#endregion

		public bool IsEditing {
			get { return (NumericEntryTextBox.Editing); }
		}

		/// <summary>
		/// The setter rebuilds the units label from parameter.Type, so a presenter must be attached
		/// before this is assigned; Open assigns parameter before InitializeParameterFormat sets
		/// it.
		/// </summary>
		public ConvertToNumeric.UnitsMultiplier DisplayUnits {
			get { return(displayUnits); }
			set {
				displayUnits = value;
				UnitsLabel.Text = GetUnitsString(parameter.Type,
				                                 displayUnits);
			}
		}

		/// <summary>
		/// Forwards focus to the text box so typing lands in the entry field rather than on the
		/// container.
		/// </summary>
		public void Focus () {
			NumericEntryTextBox.Focus ();
		}

		public bool UserIncrementActive {
			get {
				return m_UserIncrementActive;
			}
			set {
				m_UserIncrementActive = value;
			}
		}

		/// <summary>
		/// Children are created in code after InitializeComponent, and AutoScaleMode None keeps
		/// their layout from being rescaled. The text box's edit events are routed to
		/// NumericEntryTextBox_EditEventHandler, which drives the whole entry cycle.
		/// </summary>
		public ParameterEntryControl () {

			InitializeComponent ();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

			NumericEntryTextBox = new NumericTextBox ();
			NumericEntryTextBox.BorderStyle = BorderStyle.FixedSingle;
			NumericEntryTextBox.Font = this.Font;
			this.Controls.Add (NumericEntryTextBox);
			NumericEntryTextBox.EditEvent +=
				new NumericTextBox.EditEventDelegate(NumericEntryTextBox_EditEventHandler);
			NumericEntryTextBox.Text = "";

			MessageLabel = new Label ();
			MessageLabel.TextAlign = ContentAlignment.TopLeft;
			this.Controls.Add (MessageLabel);

			TitleLabel = new Label ();
			TitleLabel.TextAlign = ContentAlignment.TopLeft;
			this.Controls.Add (TitleLabel);

			UnitsLabel = new Label ();
			MessageLabel.TextAlign = ContentAlignment.TopLeft;
			this.Controls.Add (UnitsLabel);

			CloseButton = new Button ();
			CloseButton.Text = "Close";
			this.Controls.Add (CloseButton);
		}

		/// <summary>
		/// Cursor moves need no work here. FirstDataEntry starts an edit, Termination commits it,
		/// and Escape reverts it or closes the control.
		/// </summary>
		private void NumericEntryTextBox_EditEventHandler (
					object sender,
					NumericTextBox.EditEventArgs e
					) {

			switch (e.editAction) {
			case NumericTextBox.Action.CursorLeft:
				break;
			case NumericTextBox.Action.CursorRight:
				break;
			case NumericTextBox.Action.FirstDataEntry:
				NumericEntryTextBox.Editing = true;
				this.BeginUserEntry ();
				break;
			case NumericTextBox.Action.Termination:
				// If the typed text is rejected with a FormatException or
				// InvalidOperationException, the box is reset to the stored value and NotValid is
				// reported. Either way the finally block ends editing and raises the end event.
				NumericParameter.Error entryError = NumericParameter.Error.None;
				try {
					ConvertToNumeric.UnitsMultiplier unitsMultiplier =
							DisplayUnits;
					// The text is parsed relative to the current display units, so typing 2.4
					// while the label reads GHz is interpreted in G units.
					parameter.SetValue(NumericEntryTextBox.Text,
						               unitsMultiplier);
				}
				catch (FormatException) {
					entryError = NumericParameter.Error.NotValid;
					RefreshParameterValueDisplay();
				}
				catch (InvalidOperationException) {
					entryError = NumericParameter.Error.NotValid;
					RefreshParameterValueDisplay();
				}
				finally {
					NumericEntryTextBox.Editing = false;
					RaiseEndUserEntryEvent(entryError);
				}
				break;
			// Escape while editing restores the presenter's stored value and reports no error.
			// Escape with no edit in progress asks the host to close the control.
			case NumericTextBox.Action.Escape:
				if (NumericEntryTextBox.Editing) {
					DisplayParameterValue(parameter.ValueInX1Units);
					RaiseEndUserEntryEvent(NumericParameter.Error.None);
					NumericEntryTextBox.Editing = false;
				}
				else {
					RaiseCloseEvent();
				}
				break;
			}
			// Set after every action, cursor moves included, to tell the text box that this
			// handler consumed the event.
			NumericEntryTextBox.EditEventHandled = true;
		}

		/// <summary>
		/// The background image is drawn at the top-left corner before the base paint runs, so
		/// Paint handlers draw over it.
		/// </summary>
		protected override void OnPaint (PaintEventArgs e) {
			if (parameterEntryBackgroundImage != null) {
				e.Graphics.DrawImage (parameterEntryBackgroundImage,0,0);
			}
			base.OnPaint (e);
		}

		void InitializeParameterFormat () {
			InitializeParameterFormat(
				NumericParameter.ParameterType.Unitless);
			return;
		}

		/// <summary>
		/// Builds a fresh FormatNumeric and resets units to x1, then applies type-specific decimals
		/// and units. Types not listed, such as Kelvin, keep the defaults. Example: Frequency gets
		/// 12 decimals, no thousands separators and G units, so its label reads GHz.
		/// </summary>
		void InitializeParameterFormat ( NumericParameter.ParameterType ParamType) {

			ParameterFormat = new FormatNumeric ();
			DisplayUnits = ConvertToNumeric.UnitsMultiplier.x1;

			switch (ParamType) {
			case NumericParameter.ParameterType.Unitless:
				break;
			case NumericParameter.ParameterType.Time:
				ParameterFormat.DecimalPlaces = 6;
				ParameterFormat.SignificantDigitsOnly = false;
				break;
			case NumericParameter.ParameterType.Frequency:
				ParameterFormat.DecimalPlaces = 12;
				ParameterFormat.FractionalThousandsSeperator =
					FormatNumeric.ThousandsSeperators.None;
				ParameterFormat.IntegralThousandsSeperator =
					FormatNumeric.ThousandsSeperators.None;
				ParameterFormat.SignificantDigitsOnly = false;
				DisplayUnits = ConvertToNumeric.UnitsMultiplier.G;
				break;
			case NumericParameter.ParameterType.LogPower:
			case NumericParameter.ParameterType.LogPowerRelative:
			case NumericParameter.ParameterType.LogPowerdBuV:
				ParameterFormat.DecimalPlaces = 2;
				ParameterFormat.SignificantDigitsOnly = false;
				break;
			case NumericParameter.ParameterType.LinearPower:
				ParameterFormat.DecimalPlaces = 3;
				ParameterFormat.SignificantDigitsOnly = false;
				DisplayUnits = ConvertToNumeric.UnitsMultiplier.MI;
				break;
			case NumericParameter.ParameterType.Degree:
			case NumericParameter.ParameterType.Percent:
				ParameterFormat.DecimalPlaces = 1;
				ParameterFormat.SignificantDigitsOnly = false;
				break;
			}
			return;
		}

		public void Open (Presenters.NumericParameterPresenter
		    parameterPresenter) {

			// Reopening closes first, detaching the previous presenter's handler so it does not
			// keep updating this box.
			if (isOpen) {
				Close ();
			}

			parameter = parameterPresenter;

			//
			// set up the parameter format.
			//

			InitializeParameterFormat (parameter.Type);

			DisplayUnitsType = DisplayUnitsBehavior.Constant;

			//
			// set up the parameter.
			//

			parameterPresenter.ValueChangeEvent +=
				new EventHandler<Presenters.ValueChangeEventArgs>(Parameter_ValueChangeEventHandler);

			// The format and display units must be set before this call, because the value is
			// scaled and formatted with them.
			DisplayParameterValue (parameter.ValueInX1Units);

			//
			// set up the label and message.
			//

			TitleLabel.Text = parameter.Label + ":";
			MessageLabel.Text = "";

			NumericEntryTextBox.Focus ();
			isOpen = true;
		}

		public void Close () {
			if (isOpen) {
				// Removing a newly built delegate works because delegates compare equal by target
				// and method.
				parameter.ValueChangeEvent -=
					new EventHandler<Presenters.ValueChangeEventArgs>(Parameter_ValueChangeEventHandler);
				isOpen = false;
				TitleLabel.Text = "";
				MessageLabel.Text = "";
				UnitsLabel.Text = "";
				NumericEntryTextBox.Text = "";

			}
		}

		/// <summary>
		/// Clears any earlier message before telling listeners that editing began.
		/// </summary>
		void BeginUserEntry () {

			MessageLabel.Text = "";

			RaiseBeginUserEntryEvent ();
		}

		public void RefreshParameterValueDisplay () {
			DisplayParameterValue (parameter.ValueInX1Units);
		}

		/// <summary>
		/// A value pushed by the presenter overwrites the text box even while the user is typing.
		/// </summary>
		void Parameter_ValueChangeEventHandler (object sender,
						        Presenters.ValueChangeEventArgs e) {
			DisplayParameterValue (e.Value);
		}

		/// <summary>
		/// Converts the base-unit value to DisplayUnits, formats it, and replaces every '.' with
		/// the current culture's decimal separator, so "1.50" becomes "1,50" under a comma culture.
		/// Then it selects the whole text.
		/// </summary>
		void DisplayParameterValue (double parameterValueInX1Units) {

			double displayValue = ConvertToNumeric.ConvertUnits (
				parameterValueInX1Units,
				ConvertToNumeric.UnitsMultiplier.x1,
				DisplayUnits);

			string displayString = ParameterFormat.NumberToString (displayValue);

			displayString = displayString.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

			NumericEntryTextBox.Text = displayString;
			NumericEntryTextBox.SelectAll ();
		}

		/// <summary>
		/// Joins a multiplier prefix and a unit symbol. MI with LinearPower gives "mV" and x1 with
		/// Percent gives "%". An unknown multiplier adds "?" and an unknown type adds "U", so "?U"
		/// is the result when both are unmatched.
		/// </summary>
		string GetUnitsString (NumericParameter.ParameterType ParamType,
				       ConvertToNumeric.UnitsMultiplier DisplayUnits) {

			string UnitsString = "";
			switch (DisplayUnits) {
			case ConvertToNumeric.UnitsMultiplier.T:
				UnitsString += "T";
				break;
			case ConvertToNumeric.UnitsMultiplier.G:
				UnitsString += "G";
				break;
			case ConvertToNumeric.UnitsMultiplier.MA:
				UnitsString += "M";
				break;
			case ConvertToNumeric.UnitsMultiplier.K:
				UnitsString += "k";
				break;
			case ConvertToNumeric.UnitsMultiplier.x1:
				UnitsString += "";
				break;
			case ConvertToNumeric.UnitsMultiplier.MI:
				UnitsString += "m";
				break;
			case ConvertToNumeric.UnitsMultiplier.U:
				UnitsString += "u";
				break;
			case ConvertToNumeric.UnitsMultiplier.N:
				UnitsString += "n";
				break;
			case ConvertToNumeric.UnitsMultiplier.P:
				UnitsString += "p";
				break;
			default:
				UnitsString += "?";
				break;
			}
			switch (ParamType) {
			case NumericParameter.ParameterType.Unitless:
				UnitsString += "";
				break;
			case NumericParameter.ParameterType.LogPower:
				UnitsString += "dBm";
				break;
			case NumericParameter.ParameterType.LogPowerdBuV:
				UnitsString += "dBuV";
				break;
			case NumericParameter.ParameterType.LogPowerRelative:
				UnitsString += "dB";
				break;
			case NumericParameter.ParameterType.LinearPower:
				UnitsString += "V";
				break;
			case NumericParameter.ParameterType.Degree:
				UnitsString += "deg";
				break;
			case NumericParameter.ParameterType.Time:
				UnitsString += "s";
				break;
			case NumericParameter.ParameterType.Frequency:
				UnitsString += "Hz";
				break;
			case NumericParameter.ParameterType.Percent:
				UnitsString += "%";
				break;
			case NumericParameter.ParameterType.Kelvin:
				UnitsString += "K";
				break;
			default:
				UnitsString += "U";
				break;
			}
			return (UnitsString);
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// Only creates the component container and sets AutoScaleMode. All visible children come
		/// from the constructor.
		/// </summary>
		private void InitializeComponent () {
			this.components = new System.ComponentModel.Container ();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose ( bool disposing ) {
			// The container is released only on explicit disposal, not on the finalizer path.
			if (disposing && components != null) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#endregion

		#region IComponent Members

		private System.ComponentModel.IContainer components;

		#endregion
	}
}
