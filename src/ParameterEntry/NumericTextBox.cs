/*
 * Restricts a text box to signed decimal input and reports edit milestones to a subscriber through
 * EditEvent. OnKeyPress filters characters by the current culture's decimal separator and turns
 * sign keys into a toggle of the leading sign. It raises events for the first entry, for Enter and
 * for Esc, while OnKeyDown and OnLostFocus add the Delete key and focus loss. The public Editing
 * field records that a first entry was seen. A private handled flag blocks every later event until
 * the subscriber sets EditEventHandled to true after each one.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ParameterEntry
{
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Set to true by the first accepted key press, and nothing in this class sets it back to
        /// false after the constructor, so it stays true until outside code clears it; while it is
        /// true, losing focus raises Termination.
        /// </summary>
        public bool Editing;


        public delegate void EditEventDelegate(object sender, EditEventArgs e);
        public event EditEventDelegate EditEvent;


        /// <summary>
        /// The kind of edit reported in EditEventArgs; Backspace has no Action of its own because
        /// the key press code treats it like a typed digit.
        /// </summary>
        public enum Action
        {
            None,
            FirstDataEntry,     // a number was typed
            Escape,             // the editing was cancelled
            Increment,          // the arrow keys up or down were pressed
            Decrement,
            CursorLeft,         // the left or right arrow was pressed
            CursorRight,
            Termination         // the enter key was pressed
        }


        public enum KeyType
        {
            none,               // not a handled key
            DataEntry,          // a number was typed
            Terminator,         // the enter key was pressed
            Escape,             // the editing was cancelled
            Backspace,          // a backspace was pressed
            Increment,          // the arrow keys up or down were pressed
            Decrement,
            CursorLeft,         // the left or right arrow was pressed
            CursorRight
        }


        /// <summary>
        /// Carries the action and the key that caused it; Delete is reported with 'D' and focus
        /// loss with '\r'.
        /// </summary>
        public class EditEventArgs : EventArgs
        {
            public Action editAction;
            public char editKey;

            public EditEventArgs(Action editAction, char editKey)
            {
                this.editAction = editAction;
                this.editKey = editKey;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gate for RaiseEditEvent: while false, every EditEvent is dropped. It starts true, is
        /// cleared whenever an event is delivered and is set again only through EditEventHandled.
        /// </summary>
        private bool m_editEventHandled;

        [DllImport("user32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowCaret(IntPtr hWnd);

        //-----------------
        //     PUBLIC
        //-----------------
        public NumericTextBox() : base()
        {
            InitializeComponent();
            m_editEventHandled = true;

            Editing = false;
        }

        /// <summary>
        /// Write-only; the subscriber sets it to true once it has processed an event, reopening the
        /// gate so the next event can be delivered.
        /// </summary>
        public bool EditEventHandled
        {
            set { m_editEventHandled = value; }
        }

        //--------------
        //    EVENTS
        //--------------
        protected override void OnClick(EventArgs e)
        {
            Focus();
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            Focus();
            SelectAll();
        }

        /// <summary>
        /// Treats leaving the box in the middle of an edit like pressing Enter.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (Editing)
            {
                RaiseEditEvent(Action.Termination, '\r');
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool print = false;

            lock (this)
            {
                // Accepted keys are digits, both separators, both signs and backspace; Enter and
                // Esc only raise their events, and every other character is swallowed.
                switch (e.KeyChar)
                {
                    case '.':
                    case ',':
                    case '0': 
                    case '1': 
                    case '2': 
                    case '3': 
                    case '4': 
                    case '5': 
                    case '6': 
                    case '7': 
                    case '8': 
                    case '9': 
                    case '+' :
                    case '-':
                    case '\b':
                        print = true;

                        // case .
                        if (e.KeyChar == '.')
                        { 
                            // Only the culture's own separator may be typed: with "," as the
                            // separator, '.' is rejected, and the reverse.
                            if(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals(","))
                                print = false;
                        }
                        // case ,
                        else if (e.KeyChar == ',')
                        {
                            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals("."))
                                print = false;
                        }

                        if (print)
                        {
                            // The first accepted key of an edit switches Editing on and announces
                            // FirstDataEntry with that key before the character is inserted.
                            if (!Editing)
                            {
                                Editing = true;
                                Application.DoEvents();
                                RaiseEditEvent(Action.FirstDataEntry, e.KeyChar);
                            }

                            // A selection holding a separator will be replaced, so another
                            // separator is allowed; otherwise a second separator is refused when
                            // the text already has one.
                            if (SelectedText.Contains(".") || SelectedText.Contains(","))
                            {
                                print = true;
                            }
                            // check if there exists a "," or "."
                            else if (e.KeyChar == '.' || e.KeyChar == ',')
                            {
                                if (Text.IndexOf('.') >= 0 || Text.IndexOf(',') >= 0)
                                {
                                    print = false;
                                }
                            }

                            // When the whole text is selected, or the box is empty so both strings
                            // are "", the key replaces everything, so a sign goes in as an
                            // ordinary character; for example, '-' in an empty box inserts "-".
                            if (SelectedText.Equals(Text))
                            {
                                print = true;
                            }

                            // case + or - 
                            else if (e.KeyChar == '-' || e.KeyChar == '+')
                            {
                                PlusMinusKeyHandler(e.KeyChar);
                                print = false;
                            }
                        }
                        break;

                    // case ENTER
                    case '\r': //enter
                        // Enter and Esc never reach the base class; they only raise their events.
                        RaiseEditEvent(Action.Termination, e.KeyChar);
                         print = false;
                        break;

                    // case ESC
                    case '\u001B':  //ESC character
                        RaiseEditEvent(Action.Escape, e.KeyChar);
                        print = false;
                        break;

                    default:
                        print = false;
                        break;
                }
                // Accepted characters go to the base TextBox for insertion; setting Handled stops
                // any other key from being inserted.
                if (print)
                {
                    base.OnKeyPress(e);
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            lock (this)
            {

                Keys pressedKey = e.KeyCode;
                switch (pressedKey)
                {
                    // Delete produces no KeyPress character, so it is caught here; it announces
                    // FirstDataEntry with 'D' but does not set Editing, and the key still reaches
                    // the base class.
                    case Keys.Delete:
                        if (!Editing)
                        {
                            RaiseEditEvent(Action.FirstDataEntry, 'D');
                        }
                        break;
                }
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Toggles the leading sign: "12" with '-' gives "-12", '-' again gives "12", and '+' on
        /// "-12" gives "+12". On empty text, symbol keeps its default '\0', so the sign is simply
        /// prepended.
        /// </summary>
        private void PlusMinusKeyHandler(char input)
        {
            char[] symbol = new char[1];

            if (Text.Length > 0)
            {
                symbol = Text.Substring(0, 1).ToCharArray();
            }

            if (input == '+')
            {
                if (symbol[0] == '+')
                {
                    this.Text = this.Text.Remove(0, 1);
                }
                else if (symbol[0] == '-')
                {
                    this.Text = this.Text.Remove(0, 1);
                    this.Text = '+' + this.Text;
                }
                else
                {
                    this.Text = '+' + this.Text;
                }
            }
            if (input == '-')
            {
                if (symbol[0] == '+')
                {
                    this.Text = this.Text.Remove(0, 1);
                    this.Text = '-' + this.Text;
                }
                else if (symbol[0] == '-')
                {
                    this.Text = this.Text.Remove(0, 1);
                }
                else
                {
                    this.Text = '-' + this.Text;
                }
            }

            // Assigning Text resets the caret, so it is put back at the end.
            SelectionStart = this.Text.Length;
        }

        /// <summary>
        /// Drops the event when nobody has subscribed or the gate is closed; only a delivered event
        /// closes the gate, so with no subscriber the flag stays as it was.
        /// </summary>
        private void RaiseEditEvent(Action EditAction, char EditKey)
        {
            if (EditEvent != null)
            {
                EditEventArgs e = new EditEventArgs(EditAction, EditKey);

                if (m_editEventHandled)
                {
                    m_editEventHandled = false;
                    EditEvent(this, e);
                }
            }
        }
        /// <summary>
        /// Disposes the designer container before the base control when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
