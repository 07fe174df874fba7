/*
 * A 250 ms timer polls two flags set on the main form's side, Global.commandsComplete and
 * initialisedBeacon, and mirrors them into the status text and buttons. Program checks the inputs,
 * clears commandsComplete and queues ST then SC on the main form. Terminate empties the main
 * form's out queue, and closing the form stops the timer.
 */
using System;
using System.Windows.Forms;

namespace Beacon_Configuration_1000_Series
{
    /// <summary>
    /// Multi-Fire wizard: programs Sigma 2 beacons one after another with a turnaround time (ST)
    /// and a Sigma code (SC). It watches the main form with a timer, since the form's state changes
    /// on the state machine's thread.
    /// </summary>
    public class MultifireConfig : Form
    {
        private BeaconConfig mainForm;
        /// <summary>
        /// True from a queued ST and SC pair until the timer sees commandsComplete or Terminate is
        /// pressed.
        /// </summary>
        private bool programming = false;
        /// <summary>
        /// Last initialisedBeacon value the timer saw, so the status text changes only when that
        /// value flips.
        /// </summary>
        private bool beaconInitialised = false;

        private Label labelTAT;
        private TextBox textBoxTAT;
        private Label labelSigmaCode;
        private TextBox textBoxSigmaCode;
        private Button buttonProgram;
        private Button buttonTerminate;
        private Label labelStatus;
        private Timer timerStatus;

        public MultifireConfig(BeaconConfig mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();

            textBoxTAT.Text = Convert.ToString(mainForm.TATx);
            textBoxSigmaCode.Text = mainForm.beacon.SigmaCode;
            timerStatus.Start();
        }

        private void timerStatus_Tick(object sender, EventArgs e)
        {
            if (programming && Global.commandsComplete)
            {
                programming = false;
                buttonTerminate.Enabled = false;
                labelStatus.Text = "Beacon programmed - connect the next beacon";
            }
            // initialisedBeacon is set once a connected Sigma 2 beacon has answered ST
            if (mainForm.initialisedBeacon != beaconInitialised)
            {
                beaconInitialised = mainForm.initialisedBeacon;
                // While programming, the progress text is kept, so a beacon change during a run
                // doesn't overwrite it.
                if (!programming)
                {
                    labelStatus.Text = beaconInitialised ? "Beacon ready to program" : "Connect a Sigma 2 beacon";
                }
            }
            // Recomputed on every tick: for example, initialised true and programming false
            // enables Program.
            buttonProgram.Enabled = beaconInitialised && !programming;
        }

        private void buttonProgram_Click(object sender, EventArgs e)
        {
            int tat;
            // TryParse refuses empty or non-numeric text, and the code must be exactly five
            // characters, so "12" is refused.
            if (!int.TryParse(textBoxTAT.Text, out tat) || textBoxSigmaCode.Text.Length != 5)
            {
                labelStatus.Text = "Enter a turnaround time and a five-character Sigma code";
                return;
            }

            mainForm.TATx = tat;
            // Cleared before queuing, so a true value left from an earlier run can't end this run
            // on the next tick.
            Global.commandsComplete = false;
            mainForm.doCommandST(tat.ToString());
            mainForm.doCommandSC(textBoxSigmaCode.Text);

            programming = true;
            buttonProgram.Enabled = false;
            buttonTerminate.Enabled = true;
            labelStatus.Text = "Programming beacon...";
        }

        private void buttonTerminate_Click(object sender, EventArgs e)
        {
            mainForm.commandOutQueueClear();
            // With programming false, the timer ignores a commandsComplete that arrives later.
            programming = false;
            buttonTerminate.Enabled = false;
            labelStatus.Text = "Programming terminated";
        }

        private void MultifireConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the polling so no tick runs against this form once it is closed.
            timerStatus.Stop();
        }

        private void InitializeComponent()
        {
            this.labelTAT = new Label();
            this.textBoxTAT = new TextBox();
            this.labelSigmaCode = new Label();
            this.textBoxSigmaCode = new TextBox();
            this.buttonProgram = new Button();
            this.buttonTerminate = new Button();
            this.labelStatus = new Label();
            this.timerStatus = new Timer();
            this.SuspendLayout();
            // 
            // labelTAT
            // 
            this.labelTAT.AutoSize = true;
            this.labelTAT.Location = new System.Drawing.Point(12, 15);
            this.labelTAT.Name = "labelTAT";
            this.labelTAT.Text = "Turnaround Time";
            // 
            // textBoxTAT
            // 
            this.textBoxTAT.Location = new System.Drawing.Point(130, 12);
            this.textBoxTAT.Name = "textBoxTAT";
            this.textBoxTAT.Size = new System.Drawing.Size(80, 20);
            // 
            // labelSigmaCode
            // 
            this.labelSigmaCode.AutoSize = true;
            this.labelSigmaCode.Location = new System.Drawing.Point(12, 43);
            this.labelSigmaCode.Name = "labelSigmaCode";
            this.labelSigmaCode.Text = "Sigma Code";
            // 
            // textBoxSigmaCode
            // 
            this.textBoxSigmaCode.Location = new System.Drawing.Point(130, 40);
            this.textBoxSigmaCode.MaxLength = 5;
            this.textBoxSigmaCode.Name = "textBoxSigmaCode";
            this.textBoxSigmaCode.Size = new System.Drawing.Size(80, 20);
            // 
            // buttonProgram
            // 
            this.buttonProgram.Enabled = false;
            this.buttonProgram.Location = new System.Drawing.Point(15, 75);
            this.buttonProgram.Name = "buttonProgram";
            this.buttonProgram.Size = new System.Drawing.Size(90, 23);
            this.buttonProgram.Text = "Program";
            this.buttonProgram.UseVisualStyleBackColor = true;
            this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
            // 
            // buttonTerminate
            // 
            this.buttonTerminate.Enabled = false;
            this.buttonTerminate.Location = new System.Drawing.Point(120, 75);
            this.buttonTerminate.Name = "buttonTerminate";
            this.buttonTerminate.Size = new System.Drawing.Size(90, 23);
            this.buttonTerminate.Text = "Terminate";
            this.buttonTerminate.UseVisualStyleBackColor = true;
            this.buttonTerminate.Click += new System.EventHandler(this.buttonTerminate_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(12, 112);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Connect a Sigma 2 beacon";
            // 
            // timerStatus
            // 
            this.timerStatus.Interval = 250;
            this.timerStatus.Tick += new System.EventHandler(this.timerStatus_Tick);
            // 
            // MultifireConfig
            // 
            this.ClientSize = new System.Drawing.Size(300, 140);
            this.Controls.Add(this.labelTAT);
            this.Controls.Add(this.textBoxTAT);
            this.Controls.Add(this.labelSigmaCode);
            this.Controls.Add(this.textBoxSigmaCode);
            this.Controls.Add(this.buttonProgram);
            this.Controls.Add(this.buttonTerminate);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultifireConfig";
            this.Text = "Multi-Fire Wizard";
            this.FormClosed += new FormClosedEventHandler(this.MultifireConfig_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
