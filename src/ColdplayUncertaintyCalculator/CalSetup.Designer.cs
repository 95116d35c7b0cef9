namespace ColdplayUncertaintyCalculator
{
    partial class CalSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalSetup));
            this.SuspendLayout();
            // 
            // CalSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 378);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(493, 412);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(493, 412);
            this.Name = "CalSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Receiver and Power Calibration Setup";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel Panel;
        private System.Windows.Forms.Button OkButton;
        private ParameterEntry.ParameterEntryControl ReceiverMatchParameterEntry;
        private ParameterEntry.ParameterEntryControl PowerSensorMatchParameterEntry;
        private ParameterEntry.ParameterEntryControl SourceMatchCoeffParameterEntry;
        private ParameterEntry.ParameterEntryControl ReceiverCalPowerLevelParameterEntry;
        private ParameterEntry.ParameterEntryControl PowerSensorAccuracyParameterEntry;
        private ParameterEntry.ParameterEntryControl Receiver1dBCompressionPointParameterEntry;
        
       
    }
}
