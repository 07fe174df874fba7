/*
 * Shows the main form's engineering-mode flag in a check box and writes it back on OK; Cancel
 * closes without touching the flag.
 */
using System;
using System.Windows.Forms;

namespace Beacon_Configuration_1000_Series
{
    /// <summary>
    /// Turns engineering mode on or off; opened behind the engineering password.
    /// </summary>
    public class EngineeringDialog : Form
    {
        private BeaconConfig mainForm;

        private CheckBox checkBoxEngineeringMode;
        private Button buttonOK;
        private Button buttonCancel;

        public EngineeringDialog(BeaconConfig mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();

            checkBoxEngineeringMode.Checked = mainForm.engineeringModeActive;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only a real change is passed on, so OK with the box left as it was neither notifies
            // the main form nor repaints it.
            if (checkBoxEngineeringMode.Checked != mainForm.engineeringModeActive)
            {
                mainForm.engineeringModeActive = checkBoxEngineeringMode.Checked;
                mainForm.notifyEngineeringMode(mainForm.engineeringModeActive);
                // Invalidate(true) repaints the main form and its child controls so they show the
                // new mode.
                mainForm.Invalidate(true);
            }
        }

        private void InitializeComponent()
        {
            this.checkBoxEngineeringMode = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // checkBoxEngineeringMode
            // 
            this.checkBoxEngineeringMode.AutoSize = true;
            this.checkBoxEngineeringMode.Location = new System.Drawing.Point(15, 18);
            this.checkBoxEngineeringMode.Name = "checkBoxEngineeringMode";
            this.checkBoxEngineeringMode.Text = "Engineering Mode";
            this.checkBoxEngineeringMode.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 52);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 52);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EngineeringDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 87);
            this.Controls.Add(this.checkBoxEngineeringMode);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EngineeringDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Engineering";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
