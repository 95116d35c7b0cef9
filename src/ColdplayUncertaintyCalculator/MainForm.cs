/*
 * Builds the main window in code, wires every control to the two objects that ObjectFactory puts
 * in the public fields, and keeps the window and those objects in step. Numeric settings are entry
 * controls bound to ParameterAccess values. The plot type and the four flags are copied both ways:
 * ShowSettingsInForce pushes the stored values into the controls, and
 * SelectorCheckBox_CheckedChanged writes the controls back. User actions are passed on to
 * UserActionPresenter. The sweep runs on another thread, so its progress and error events are
 * marshalled back to the UI thread before they touch any control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FileOperations;
using Library.ParameterFormatting;
using ParameterEntry;
using Parameters;
using Presenters;

namespace ColdplayUncertaintyCalculator
{
    /// <summary>
    /// The main window: the settings, the graph and the user's actions. ObjectFactory hands it
    /// its two entry points through the public fields.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set by ObjectFactory during construction. Never null once the constructor returns; every
        /// handler here assumes that.
        /// </summary>
        public ParameterAccess parameterAccessObj;
        public UserActionPresenter userActionPresenterObj;

        /// <summary>
        /// The order is fixed. InitializeComponent sizes the form first. The factory call must come
        /// before CreateFormComponents, which reads both public fields on its first lines and would
        /// throw a NullReferenceException if they were still null.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            new ObjectFactory(this);
            CreateFormComponents();
        }

        /// <summary>
        /// Builds every control from the two objects that ObjectFactory set.
        /// </summary>
        private void CreateFormComponents()
        {
            // Each AddEntry row is 44 pixels below the one before it. That is a 17-pixel label
            // plus a 27-pixel entry control, so the rows at 20, 64, 108 and onwards never overlap.
            GeneralGroupBox = AddGroupBox("General Settings", new Point(8, 8), new Size(300, 425));
            // Frequencies are shown in G units with six decimals. Typing 2.5 stores 2.5e9 and the
            // box shows 2.500000. Counts use x1 units with no decimals.
            AddEntry(GeneralGroupBox, "StartFrequency", parameterAccessObj.StartFrequency, 20, ConvertToNumeric.UnitsMultiplier.G, 6);
            AddEntry(GeneralGroupBox, "StopFrequency", parameterAccessObj.StopFrequency, 64, ConvertToNumeric.UnitsMultiplier.G, 6);
            AddEntry(GeneralGroupBox, "NumberOfPoints", parameterAccessObj.NumberOfPoints, 108, ConvertToNumeric.UnitsMultiplier.x1, 0);
            AddEntry(GeneralGroupBox, "NumberOfRMSPoints", parameterAccessObj.NumberOfRMSPoints, 152, ConvertToNumeric.UnitsMultiplier.x1, 0);
            AddEntry(GeneralGroupBox, "IFBW", parameterAccessObj.IFBW, 196, ConvertToNumeric.UnitsMultiplier.x1, 0);
            AddEntry(GeneralGroupBox, "Temperature", parameterAccessObj.Temperature, 240, ConvertToNumeric.UnitsMultiplier.x1, 1);
            AddEntry(GeneralGroupBox, "ReceiverGain", parameterAccessObj.ReceiverGain, 284, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(GeneralGroupBox, "ReceiverNoiseFigure", parameterAccessObj.ReceiverNoiseFigure, 328, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(GeneralGroupBox, "DesiredUncertainty", parameterAccessObj.DesiredUncertainty, 372, ConvertToNumeric.UnitsMultiplier.x1, 2);

            PlotGroupBox = AddGroupBox("Plot Settings", new Point(8, 440), new Size(300, 170));
            PlotTypeComboBox = new ComboBox();
            PlotTypeComboBox.Name = "PlotTypeComboBox";
            // DropDownList stops free text, so the selection can only be one of the three listed
            // items.
            PlotTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // Listed in the order of the PlotType values, so an item's index is its plot type.
            PlotTypeComboBox.Items.AddRange(new object[] { "NF Uncertainty vs. Frequency", "NF Uncertainty vs. DUT Gain", "Receiver Gain vs. Frequency" });
            PlotTypeComboBox.Location = new Point(8, 20);
            PlotTypeComboBox.Size = new Size(284, 21);
            // The handler is attached before the first SelectedIndex is set. Setting the index in
            // ShowSettingsInForce therefore also writes the plot type back, unchanged.
            PlotTypeComboBox.SelectedIndexChanged += new EventHandler(this.PlotTypeComboBox_SelectedIndexChanged);
            PlotGroupBox.Controls.Add(PlotTypeComboBox);
            // The Min and Max entries below are still built and kept while auto scale is on. Only
            // the flag decides which one the plot uses.
            AutoScaleCheckBox = AddCheckBox(PlotGroupBox, "AutoScaleCheckBox", "Auto scale (else the Min and Max below)", 46);
            AddEntry(PlotGroupBox, "ScaleMax", parameterAccessObj.ScaleMax, 72, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(PlotGroupBox, "ScaleMin", parameterAccessObj.ScaleMin, 116, ConvertToNumeric.UnitsMultiplier.x1, 2);

            DUTGroupBox = AddGroupBox("DUT Settings", new Point(316, 8), new Size(300, 325));
            AddEntry(DUTGroupBox, "S11", parameterAccessObj.S11, 20, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(DUTGroupBox, "S12", parameterAccessObj.S12, 64, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(DUTGroupBox, "S21", parameterAccessObj.S21, 108, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(DUTGroupBox, "S22", parameterAccessObj.S22, 152, ConvertToNumeric.UnitsMultiplier.x1, 2);
            AddEntry(DUTGroupBox, "DUTNoiseFigure", parameterAccessObj.DUTNoiseFigure, 196, ConvertToNumeric.UnitsMultiplier.x1, 2);
            // The "loaded" choices stay disabled until the file they use has loaded.
            FrequencyConvertingCheckBox = AddCheckBox(DUTGroupBox, "FrequencyConvertingCheckBox", "Frequency-converting DUT", 244);
            // Enabled, and whether it may stay checked, are decided in
            // SelectorCheckBox_CheckedChanged. Which file it depends on changes with the
            // frequency-converting box above it.
            UseLoadedDUTDataCheckBox = AddCheckBox(DUTGroupBox, "UseLoadedDUTDataCheckBox", "Use the loaded S2P (converting: gain) file", 268);
            UseNFCheckBox = AddCheckBox(DUTGroupBox, "UseNFCheckBox", "Use the loaded NF file, not the DUT NF", 292);

            UncertaintyGroupBox = AddGroupBox("Uncertainty Settings", new Point(316, 340), new Size(300, 270));
            // The labels in this group are 34 pixels tall (two lines), so each row is 34 + 27 = 61
            // pixels high and the rows are spaced 64 apart.
            AddEntry(UncertaintyGroupBox, "PointByPointAveraging", parameterAccessObj.PointByPointAveraging, 20, ConvertToNumeric.UnitsMultiplier.x1, 0, 34);
            AddEntry(UncertaintyGroupBox, "SweepBySweepAveraging", parameterAccessObj.SweepBySweepAveraging, 84, ConvertToNumeric.UnitsMultiplier.x1, 0, 34);
            AddEntry(UncertaintyGroupBox, "TerminationReflectionCoefficient", parameterAccessObj.TerminationReflectionCoefficient, 148, ConvertToNumeric.UnitsMultiplier.x1, 2, 34);
            CalSetupButton = new Button();
            CalSetupButton.Name = "CalSetupButton";
            CalSetupButton.Text = "Receiver and Power Calibration Setup...";
            CalSetupButton.Location = new Point(8, 220);
            CalSetupButton.Size = new Size(284, 27);
            CalSetupButton.Click += new EventHandler(this.CalSetupButton_Click);
            UncertaintyGroupBox.Controls.Add(CalSetupButton);

            // The flow panel lays out buttons and toggles left to right in the order they are
            // added, so no locations are set on them.
            ActionPanel = new FlowLayoutPanel();
            ActionPanel.Location = new Point(624, 8);
            ActionPanel.Size = new Size(640, 66);
            this.Controls.Add(ActionPanel);
            CalculateButton = AddButton("CalculateButton", "Calculate", this.CalculateButton_Click);
            AddButton("DefaultButton", "Default", this.DefaultButton_Click);
            ZoomInCheckBox = AddToggle("ZoomInCheckBox", "Zoom In");
            ZoomOutCheckBox = AddToggle("ZoomOutCheckBox", "Zoom Out");
            MarkerCheckBox = AddToggle("MarkerCheckBox", "Marker");
            AddButton("LoadS2PButton", "Load S2P...", this.LoadS2PButton_Click);
            AddButton("LoadGainButton", "Load Gain...", this.LoadGainButton_Click);
            AddButton("LoadNFButton", "Load NF...", this.LoadNFButton_Click);
            AddButton("SaveDataButton", "Save Data...", this.SaveDataButton_Click);
            AddButton("SaveSetupButton", "Save Setup...", this.SaveSetupButton_Click);
            AddButton("RecallSetupButton", "Recall Setup...", this.RecallSetupButton_Click);

            GraphPanel = new Panel();
            GraphPanel.Name = "GraphPanel";
            GraphPanel.Location = new Point(624, 78);
            GraphPanel.Size = new Size(640, 380);
            this.Controls.Add(GraphPanel);
            // The presenter places its graph inside GraphPanel as the panel's first child.
            // PresetGraph then gives it its initial empty state.
            userActionPresenterObj.CreateGraphControl(GraphPanel);
            userActionPresenterObj.PresetGraph();

            SweepProgressBar = new ProgressBar();
            SweepProgressBar.Name = "SweepProgressBar";
            SweepProgressBar.Location = new Point(624, 462);
            SweepProgressBar.Size = new Size(640, 20);
            this.Controls.Add(SweepProgressBar);
            StatusLabel = new Label();
            StatusLabel.Name = "StatusLabel";
            StatusLabel.Location = new Point(624, 486);
            StatusLabel.Size = new Size(640, 20);
            this.Controls.Add(StatusLabel);

            DataTabControl = new TabControl();
            DataTabControl.Name = "DataTabControl";
            DataTabControl.Location = new Point(624, 510);
            DataTabControl.Size = new Size(640, 182);
            this.Controls.Add(DataTabControl);
            // Each loader refills its own table, so a grid bound once shows every later load.
            AddDataTab(FileType.SParameter);
            // Tabs must be added in FileType order (SParameter, Gain, NF). ShowLoadedFiles and
            // LoadDataFile index the tab pages by casting FileType to int.
            AddDataTab(FileType.Gain);
            AddDataTab(FileType.NF);

            // The presenter events are attached only after every control they update exists. They
            // fire from the sweep thread and are handled further down.
            userActionPresenterObj.PercentageCompleteEvent += new PercentageCompleteEventDelegate(this.UserActionPresenter_PercentageCompleteEvent);
            userActionPresenterObj.ErrorEvent += new ErrorEventDelegate(this.UserActionPresenter_ErrorEvent);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            // Runs last because it sets the combo box and all four selector boxes. ShowLoadedFiles
            // then names each tab and turns off any loaded-data choice whose file is missing.
            ShowSettingsInForce();
            ShowLoadedFiles();
        }

        private GroupBox AddGroupBox(string text, Point location, Size size)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Text = text;
            groupBox.Location = location;
            groupBox.Size = size;
            this.Controls.Add(groupBox);
            return groupBox;
        }

        /// <summary>
        /// One setting: its label over its entry box and units, as in CalSetup.
        /// </summary>
        private void AddEntry(GroupBox groupBox, string name, NumericParameterPresenter parameter, int y,
            ConvertToNumeric.UnitsMultiplier displayUnits, int decimalPlaces, int labelHeight = 17)
        {
            // Everything is positioned relative to the entry control. The text box sits one pixel
            // under the label, so taller labels push it down by the same amount.
            ParameterEntryControlProperties entryControlProperties = new ParameterEntryControlProperties();
            entryControlProperties.ControlLocation = new Point(5, y);
            entryControlProperties.ControlSize = new Size(290, labelHeight + 27);
            entryControlProperties.LabelLocation = new Point(0, 0);
            entryControlProperties.LabelSize = new Size(290, labelHeight);
            entryControlProperties.TextBoxLocation = new Point(3, labelHeight + 1);
            entryControlProperties.TextBoxSize = new Size(180, 13);
            entryControlProperties.DisplayUnits = displayUnits;
            entryControlProperties.DecimalPlaces = decimalPlaces;
            entryControlProperties.IsMessageLabelHide = true;
            entryControlProperties.IsCloseButtonHide = true;
            entryControlProperties.NumericParameter = parameter;
            // The control is named after the setting plus "Entry". Tests look up each box by that
            // name, so renaming a setting here breaks those lookups.
            ParameterEntrySupport.CreatParameterEntryControl(groupBox, entryControlProperties).Name = name + "Entry";
        }

        private CheckBox AddCheckBox(GroupBox groupBox, string name, string text, int y)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Text = text;
            checkBox.Location = new Point(8, y);
            checkBox.Size = new Size(284, 22);
            // All four selector boxes share one handler. A change to any of them rewrites all four
            // flags, not only its own.
            checkBox.CheckedChanged += new EventHandler(this.SelectorCheckBox_CheckedChanged);
            groupBox.Controls.Add(checkBox);
            return checkBox;
        }

        private Button AddButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(98, 27);
            button.Click += click;
            ActionPanel.Controls.Add(button);
            return button;
        }

        private CheckBox AddToggle(string name, string text)
        {
            CheckBox toggle = new CheckBox();
            toggle.Name = name;
            toggle.Text = text;
            // Button appearance makes the check box look like a push button that stays pressed
            // while checked.
            toggle.Appearance = Appearance.Button;
            toggle.TextAlign = ContentAlignment.MiddleCenter;
            toggle.Size = new Size(98, 27);
            toggle.CheckedChanged += new EventHandler(this.GraphActionCheckBox_CheckedChanged);
            ActionPanel.Controls.Add(toggle);
            return toggle;
        }

        private void AddDataTab(FileType fileType)
        {
            DataGridView dataGridView = new DataGridView();
            // FileType names give names such as SParameterDataGridView, which the tests look up.
            dataGridView.Name = fileType + "DataGridView";
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.ReadOnly = true;
            dataGridView.AllowUserToAddRows = false;
            // Bound once to the presenter's table for this file type. The tab text is left empty
            // here and filled in by ShowLoadedFiles.
            dataGridView.DataSource = userActionPresenterObj.GetLoadFileData(fileType);
            TabPage tabPage = new TabPage();
            tabPage.Name = fileType + "TabPage";
            tabPage.Controls.Add(dataGridView);
            DataTabControl.TabPages.Add(tabPage);
        }

        private void ShowLoadedFiles()
        {
            // Each page's text is the file-type prefix plus the loaded name. When nothing is
            // loaded this reads like "NF: None".
            DataTabControl.TabPages[(int)FileType.SParameter].Text = "S2P: " + userActionPresenterObj.FileName(FileType.SParameter);
            DataTabControl.TabPages[(int)FileType.Gain].Text = "Gain: " + userActionPresenterObj.FileName(FileType.Gain);
            DataTabControl.TabPages[(int)FileType.NF].Text = "NF: " + userActionPresenterObj.FileName(FileType.NF);
            // A load can make a loaded-data choice available, or leave it unavailable, so the
            // enabled states and flags are recomputed after every name refresh.
            SelectorCheckBox_CheckedChanged(this, EventArgs.Empty);
        }

        private bool IsLoaded(FileType fileType)
        {
            // Relies on FileName returning the text "None" for a type with no file loaded.
            return userActionPresenterObj.FileName(fileType) != "None";
        }

        /// <summary>
        /// Shows the plot type and flags in force; a "loaded" choice whose file has not loaded
        /// falls back to the fixed values.
        /// </summary>
        private void ShowSettingsInForce()
        {
            // Setting the index fires PlotTypeComboBox_SelectedIndexChanged, which writes the same
            // plot type straight back.
            PlotTypeComboBox.SelectedIndex = (int)parameterAccessObj.SelectedPlotType;
            // All four flags are read before any box is set. Each Checked change runs
            // SelectorCheckBox_CheckedChanged, which rewrites every flag from the boxes' current
            // state. Example: if AutoScaleCheckBox were set first, the handler would store the
            // still-old FrequencyConvertingCheckBox value over the recalled
            // IsNonFrequnecyConverting before that value was read.
            bool isAutoScale = parameterAccessObj.IsAutoScale;
            bool isFrequencyConverting = !parameterAccessObj.IsNonFrequnecyConverting;
            bool useLoadedDUTData = !parameterAccessObj.IsFixedDUTSParameter;
            bool useNF = !parameterAccessObj.IsFixedNF;
            AutoScaleCheckBox.Checked = isAutoScale;
            // Set before UseLoadedDUTDataCheckBox because it decides which file that box needs.
            // The handler run by the next line then checks availability against the right file.
            FrequencyConvertingCheckBox.Checked = isFrequencyConverting;
            UseLoadedDUTDataCheckBox.Checked = useLoadedDUTData;
            UseNFCheckBox.Checked = useNF;
            // CheckedChanged fires only when a value actually changes. This explicit call makes
            // sure the enabled states and flags are recomputed even when every box already held
            // its new value.
            SelectorCheckBox_CheckedChanged(this, EventArgs.Empty);
        }

        private void ReportError(string message)
        {
            // The message stays in the status label after the modal box is closed.
            StatusLabel.Text = message;
            MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void PlotTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the item order matching PlotType, as noted where the items are added.
            parameterAccessObj.SelectedPlotType = (PlotType)PlotTypeComboBox.SelectedIndex;
        }

        /// <summary>
        /// Loaded DUT data is the S2P file, or the gain file for a frequency-converting DUT; a
        /// choice whose file has not loaded is turned off before the flags are set.
        /// </summary>
        private void SelectorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Example: with only an S2P file loaded, checking the frequency-converting box
            // switches the requirement to the gain file. That file is "None", so the loaded-data
            // box becomes disabled.
            UseLoadedDUTDataCheckBox.Enabled = IsLoaded(FrequencyConvertingCheckBox.Checked ? FileType.Gain : FileType.SParameter);
            // Clearing Checked here raises CheckedChanged again and re-enters this handler. The
            // second pass finds nothing left to clear and just writes the same flags.
            UseLoadedDUTDataCheckBox.Checked &= UseLoadedDUTDataCheckBox.Enabled;
            UseNFCheckBox.Enabled = IsLoaded(FileType.NF);
            UseNFCheckBox.Checked &= UseNFCheckBox.Enabled;
            // The flags are stored inverted from the boxes: a checked "use loaded" box means the
            // fixed value is off.
            parameterAccessObj.IsAutoScale = AutoScaleCheckBox.Checked;
            parameterAccessObj.IsFixedDUTSParameter = !UseLoadedDUTDataCheckBox.Checked;
            parameterAccessObj.IsFixedNF = !UseNFCheckBox.Checked;
            parameterAccessObj.IsNonFrequnecyConverting = !FrequencyConvertingCheckBox.Checked;
        }

        /// <summary>
        /// Zoom in, zoom out and marker are one mode at a time: turning one on turns the others
        /// off first.
        /// </summary>
        private void GraphActionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the three toggles are wired to this handler, so the cast always succeeds.
            CheckBox toggle = (CheckBox)sender;
            if (toggle.Checked)
            {
                // Turning another toggle off re-enters this handler with that toggle unchecked.
                // Its OFF action is therefore sent to the presenter before this toggle's ON
                // action.
                foreach (CheckBox other in new CheckBox[] { ZoomInCheckBox, ZoomOutCheckBox, MarkerCheckBox })
                {
                    if (other != toggle)
                        other.Checked = false;
                }
            }
            NumericParameterPresenter.GuiActionEnum action;
            if (toggle == ZoomInCheckBox)
                action = toggle.Checked ? NumericParameterPresenter.GuiActionEnum.ZoomInON : NumericParameterPresenter.GuiActionEnum.ZoomInOFF;
            else if (toggle == ZoomOutCheckBox)
                action = toggle.Checked ? NumericParameterPresenter.GuiActionEnum.ZoomOutON : NumericParameterPresenter.GuiActionEnum.ZoomOutOFF;
            else
                action = toggle.Checked ? NumericParameterPresenter.GuiActionEnum.MarkerON : NumericParameterPresenter.GuiActionEnum.MarkerOFF;
            // The presenter gets exactly one action per change. Unchecking a toggle sends its OFF
            // action even when no other toggle is involved.
            userActionPresenterObj.GraphAction(action);
        }

        /// <summary>
        /// The button stays disabled while the sweep runs, so a second sweep cannot start over the
        /// same data.
        /// </summary>
        private void CalculateButton_Click(object sender, EventArgs e)
        {
            // The progress bar and status label are reset before the sweep starts, so anything
            // shown afterwards belongs to this run.
            SweepProgressBar.Value = 0;
            StatusLabel.Text = "";
            CalculateButton.Enabled = false;
            try
            {
                // Checks that fail before the sweep starts surface as this exception on the UI
                // thread. An example is a start frequency above the stop frequency. In that case
                // no sweep runs and the button is enabled again below.
                userActionPresenterObj.Calculate();
            }
            catch (Presenters.InvalidOperationException exception)
            {
                CalculateButton.Enabled = true;
                ReportError(exception.message);
            }
        }

        /// <summary>
        /// Progress and errors are raised on the sweep thread, so they are shown through the UI
        /// thread.
        /// </summary>
        private void UserActionPresenter_PercentageCompleteEvent(object sender, SweepController.PercentageCompleteEventArgs e)
        {
            // BeginInvoke posts the update to the UI thread and returns at once, so the sweep
            // thread never waits for the window.
            BeginInvoke(new MethodInvoker(delegate
            {
                // Clamped because ProgressBar.Value throws for anything outside 0 to 100. A report
                // of 105 shows as 100, and one of -3 shows as 0.
                SweepProgressBar.Value = Math.Min(100, Math.Max(0, e.percentageComplete));
                // The only place a started sweep re-enables Calculate. Tests wait for this to know
                // that a sweep has finished.
                if (e.percentageComplete >= 100)
                    CalculateButton.Enabled = true;
            }));
        }

        private void UserActionPresenter_ErrorEvent(object sender, SweepController.ErrorEventArgs e)
        {
            // Only the status label shows sweep errors; no message box is raised from here.
            BeginInvoke(new MethodInvoker(delegate { StatusLabel.Text = e.errorMessage; }));
        }

        private void CalSetupButton_Click(object sender, EventArgs e)
        {
            // The dialog edits the same ParameterAccess object, so values confirmed in it are in
            // force as soon as it closes. The using block disposes the dialog after ShowDialog
            // returns.
            using (CalSetup calSetup = new CalSetup(parameterAccessObj))
            {
                calSetup.ShowDialog(this);
            }
        }

        private void DefaultButton_Click(object sender, EventArgs e)
        {
            // The entry boxes follow the reset values on their own. The plot type and flags have
            // to be pushed back into the controls by the next call.
            userActionPresenterObj.DefaultAllParameters();
            ShowSettingsInForce();
            SweepProgressBar.Value = 0;
            // Resets the graph to its initial state, as it was when the window opened.
            userActionPresenterObj.PresetGraph();
        }

        private void LoadS2PButton_Click(object sender, EventArgs e)
        {
            AskAndLoad(FileType.SParameter, "Touchstone files (*.s2p)|*.s2p|All files (*.*)|*.*");
        }

        private void LoadGainButton_Click(object sender, EventArgs e)
        {
            AskAndLoad(FileType.Gain, "Gain files (*.txt)|*.txt|All files (*.*)|*.*");
        }

        private void LoadNFButton_Click(object sender, EventArgs e)
        {
            AskAndLoad(FileType.NF, "Noise figure files (*.txt)|*.txt|All files (*.*)|*.*");
        }

        private void AskAndLoad(FileType fileType, string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                // Cancelling the dialog loads nothing and leaves the current data and tab text as
                // they are.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    LoadDataFile(fileType, dialog.FileName);
            }
        }

        /// <summary>
        /// A file that cannot be read is reported, and the data loaded before stays.
        /// </summary>
        internal void LoadDataFile(FileType fileType, string fileName)
        {
            try
            {
                // Any type other than SParameter or Gain is read as a noise-figure file.
                if (fileType == FileType.SParameter)
                    userActionPresenterObj.readS2PFile(fileName);
                else if (fileType == FileType.Gain)
                    userActionPresenterObj.readGainTXTFile(fileName);
                else
                    userActionPresenterObj.readNFTXTFile(fileName);
                // Reached only when the read succeeded, so a failed load leaves the current tab
                // selected.
                DataTabControl.SelectedIndex = (int)fileType;
            }
            catch (Presenters.InvalidOperationException exception)
            {
                ReportError(exception.message);
            }
            // Runs whether or not the load failed. The tab names and the availability of the
            // loaded-data choices always match what is actually loaded.
            ShowLoadedFiles();
        }

        private void SaveDataButton_Click(object sender, EventArgs e)
        {
            string fileName = AskSaveFileName("Text, tab separated (*.txt)|*.txt|CSV (*.csv)|*.csv");
            if (fileName != null)
                SaveData(fileName);
        }

        internal void SaveData(string fileName)
        {
            // The extension is compared in lower case, so "out.CSV" also saves as CSV. Any other
            // extension, or none at all, saves as tab-separated text.
            TextFileType fileType = Path.GetExtension(fileName).ToLower() == ".csv" ? TextFileType.CSV : TextFileType.TXT;
            userActionPresenterObj.SaveUncertaintyData(fileName, fileType);
        }

        private void SaveSetupButton_Click(object sender, EventArgs e)
        {
            string fileName = AskSaveFileName("Setup files (*.xml)|*.xml");
            if (fileName != null)
                userActionPresenterObj.SaveSetUp(fileName);
        }

        private string AskSaveFileName(string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = filter;
                // Returns null on cancel; both callers check for it before saving.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private void RecallSetupButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Setup files (*.xml)|*.xml";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    RecallSetup(dialog.FileName);
            }
        }

        /// <summary>
        /// The entry boxes follow the recalled values through their change events; the selectors
        /// are set here.
        /// </summary>
        internal void RecallSetup(string fileName)
        {
            try
            {
                userActionPresenterObj.RecallSetUp(fileName);
            }
            catch (Presenters.InvalidOperationException exception)
            {
                ReportError(exception.message);
            }
            // Runs even when the recall failed, so the selectors always show whatever flags are in
            // force.
            ShowSettingsInForce();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the sweep thread while the window closes. A test checks that a running sweep
            // thread ends within five seconds of Close.
            userActionPresenterObj.AbortChildThread();
        }
    }
}
