namespace ColdplayUncertaintyCalculator
{
    partial class MainForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1272, 700);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Noise Figure Uncertainty Calculator";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox GeneralGroupBox;
        private System.Windows.Forms.GroupBox DUTGroupBox;
        private System.Windows.Forms.GroupBox PlotGroupBox;
        private System.Windows.Forms.GroupBox UncertaintyGroupBox;
        private System.Windows.Forms.ComboBox PlotTypeComboBox;
        private System.Windows.Forms.CheckBox AutoScaleCheckBox;
        private System.Windows.Forms.CheckBox UseLoadedDUTDataCheckBox;
        private System.Windows.Forms.CheckBox UseNFCheckBox;
        private System.Windows.Forms.CheckBox FrequencyConvertingCheckBox;
        private System.Windows.Forms.Button CalSetupButton;
        private System.Windows.Forms.FlowLayoutPanel ActionPanel;
        private System.Windows.Forms.Button CalculateButton;
        private System.Windows.Forms.CheckBox ZoomInCheckBox;
        private System.Windows.Forms.CheckBox ZoomOutCheckBox;
        private System.Windows.Forms.CheckBox MarkerCheckBox;
        private System.Windows.Forms.Panel GraphPanel;
        private System.Windows.Forms.ProgressBar SweepProgressBar;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.TabControl DataTabControl;
    }
}
