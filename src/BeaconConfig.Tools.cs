/*
 * Partial piece of the main configuration form that holds its tool and helper handlers: event-list
 * logging, serial-port menu upkeep, launching the external programmer, add-on file handling and
 * the builders that turn each beacon request into a CommandDataType. Each command builder formats
 * a "$BN,..." string, passes it through doCRCInsert, fills in retry, timeout and next-state
 * fields, and enqueues it on commandOutQueue; the queue is shared state drained elsewhere, so
 * builders called back to back go out in call order. Paint handlers repeatedly copy values from
 * the shared beacon object into controls, and user edits go back out as queued commands. USB
 * arrival is watched through WMI on static state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Management;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml.Linq;

namespace Beacon_Configuration_1000_Series
{
    public partial class BeaconConfig : Form
    {
        /// <summary>
        /// Adds a timestamped row to the event list and can be called from any thread. Off the UI
        /// thread it re-enters itself through Invoke with the insertListViewItem delegate, so the
        /// list is only touched on the thread that owns it.
        /// </summary>
        void addListItem(string description, EventType eventType)
        {
            if (this.listView1.InvokeRequired)
            {
                insertListViewItem i = new insertListViewItem(addListItem);
                this.Invoke(i, new object[] { description, eventType });
            }
            else
            {
                // The first column is the local time, the description is a sub-item, and the event
                // type's numeric value picks the icon from the list's image list.
                var li = new ListViewItem(DateTime.Now.ToLongTimeString());
                li.SubItems.Add(description);
                li.ImageIndex = (int)eventType;
                
                // Newest events go to the top. The list is capped at eventViewMax rows: with a cap
                // of 100, inserting the 101st row pushes the oldest to index 100, which is then
                // removed.
                this.listView1.Items.Insert(0,li);
                if (this.listView1.Items.Count > eventViewMax)
                {
                    this.listView1.Items.RemoveAt(eventViewMax);
                }
                // Invalidate(true) also repaints child controls.
                this.Invalidate(true);

            }
        }

        private void buttonClearEvents_Click(object sender, EventArgs e)
        {
            listView1.Items.Clear();
        }

        private void comboBoxChannelMode_Validating(object sender, CancelEventArgs e)
        {
        }

        private void toolStripButtonSaveBeaconConfigFile_Click(object sender, EventArgs e)
        {
            // Saves back to the path of the currently loaded file, whereas the Save As button
            // calls the overload with no path.
            saveBeaconConfigurationFile(beaconConfigFileCurrentlyLoaded);
        }

        //Check for new or removed Com Ports
        private void menuStrip_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every menu-strip paint, so port arrivals and removals appear in the menu
            // without a separate timer, and check marks and enabled states follow the current
            // port, beacon flags and engineering mode.
            updateComPortMenu();
            saveToolStripMenuItem.Enabled = (beaconConfigFileCurrentlyLoaded != null);

            foreach (ToolStripMenuItem item in MenuItemComPort.DropDownItems)
            {
                // Menu items are named after their port, so the match against currentSerialPort
                // checks exactly the open port and clears all the others.
                if (item.Name == currentSerialPort) item.Checked = true;
                else item.Checked = false;
            }
            option4ToolStripMenuItem.Checked = beacon.SonardyneWidebandEnabled;
            option3ToolStripMenuItem.Checked = beacon.IxBlueEnabled;

            // The enable and disable items for this option are only usable while engineering mode
            // is active.
            enableToolStripMenuItem3.Enabled = engineeringModeActive;
            disableToolStripMenuItem3.Enabled = engineeringModeActive;
        }

        void setMachineState(MachineStates newState)
        {
            // The new state and the time of the change are always set together, so anything
            // measuring time spent in a state should go through this method.
            machineState = newState;
            lastStateChangeTime = DateTime.Now;
        }

        private void MenuItemComPort_Click(object sender, EventArgs e)
        {
            //Menu Item called ComPortName
            ToolStripMenuItem comPort = (ToolStripMenuItem)sender;
            // Choosing the port that is already open does nothing. Any other port is opened at
            // 9600 baud, 8 data bits, no parity and one stop bit, and a failure is only reported
            // in the event list.
            if (comPort.Name != currentSerialPort)
            {
                if (!comPortInitialise(comPort.Name, 9600, 8, Parity.None, StopBits.One))
                {
                    addEvent("Error, unable to open Com Port : " + comPort.Name, EventType.Tick, EventCategory.Operational);
                }
            }
        }

        /// <summary>
        /// Returns the folder that holds BeaconProgrammer.exe under the 32-bit Program Files
        /// folder, or null when the executable is not there.
        /// </summary>
        private string getBeaconProgrammerPath()
        {
            string returnVal = null;

            string path = this.ProgramFilesx86() + Global.AAEfolder;
            if (File.Exists(path + "\\BeaconProgrammer.exe"))
            {
                returnVal = path;
            }

            return returnVal;

        }

        //CAUTION: DO NOT call Environment.GetEnvironmentVariable("ProgramFiles(x86)") on an x86 system.
        // It will return null.  "ProgramFiles" will work on every system.
        public string ProgramFilesx86()
        {
            // A pointer size of 8 means a 64-bit process. A non-empty PROCESSOR_ARCHITEW6432 means
            // a 32-bit process on 64-bit Windows. In both cases the x86 folder is used, and on a
            // plain 32-bit system the normal Program Files folder already is the x86 one.
            if (8 == IntPtr.Size || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");

        }


        private void MenuItemBeaconProgrammer_Click(object sender, EventArgs e)
        {
            ProcessStartInfo processParams = new ProcessStartInfo();
            
            try
            {
                // Changes state and logs before closing the port, so the rest of the form sees the
                // programmer as running while it has released the serial port.
                setMachineState(MachineStates.BeaconProgrammerRunning);
                addEvent("Running Beacon Programmer Software", EventType.Warn, EventCategory.Operational);
                // The port is closed so the external programmer can open the same port, which is
                // handed to it as the /PORT= argument.
                comPortClose();

                processParams.FileName = beaconProgrammerPath + "\\BeaconProgrammer.exe";    // Mono does not look for a bare name in WorkingDirectory

                processParams.WorkingDirectory = beaconProgrammerPath;
                processParams.Arguments = "/PORT=" + currentSerialPort;

                // Instructs the Process component to start the process specified in StartInfo
                Process process = Process.Start(processParams);
                

                // Blocks this handler until the programmer exits, polling every 100 ms and pumping
                // messages with DoEvents so the form keeps repainting. The port is not reopened
                // here.
                while (!process.HasExited)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

            }
            catch
            {
                // Any failure, such as a missing executable or a null path, lands here; the
                // process output and exit code are not examined.
                MessageBox.Show("Unable to start the Beacon Programmer Software\n\n", "Beacon Programmer Software", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs on both success and failure, so the state always leaves BeaconProgrammerRunning
            // once this handler returns.
            setMachineState(MachineStates.BeaconProgrammerTerminated);

        }

        private void checkProgramDirectories()
        {
            //Check that the directory exists
            string gSettingsLocation =
                Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Contoso Marine\\Beacon Tools";
            // CreateDirectory does nothing if the folder already exists, so this is safe to run on
            // every start; the setup file name is then built inside that folder.
            System.IO.Directory.CreateDirectory(gSettingsLocation);
            systemConfigFileName = gSettingsLocation + "\\" + SETUP_FILENAME;
        }

        private void BeaconConfig_DragOver(object sender, DragEventArgs e)
        {
            // Dropping is refused unless exactly one file is dragged and its path contains ".bcf".
            // The test is a substring match, not an extension check.
            e.Effect = DragDropEffects.None;
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if ((fileNames != null) && (fileNames.Length == 1) &&
                fileNames[0].Contains(".bcf"))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void BeaconConfig_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Unlike DragOver, this does not check the extension again; it relies on DragOver
            // having set the effect to None for anything else.
            if (fileNames.Length == 1)
            {
               openBeaconConfigFile(fileNames[0]);
            }
        }

        private void toolStripButtonSaveAsBeaconConfigFile_Click(object sender, EventArgs e)
        {
            saveBeaconConfigurationFile();
        }
        private void tabPageIxBlueSetup_Paint(object sender, PaintEventArgs e)
        {
            // The group is enabled only when the beacon reports this option as enabled.
            groupBoxIxBlue.Enabled = beacon.IxBlueEnabled;
            // Combos with focus are left alone so a paint does not overwrite what the user is
            // choosing; the same Focused test lets the SelectedIndexChanged handlers ignore these
            // programmatic Text updates.
            if (!comboBoxIxBlueReplyCode.Focused)
            {
                comboBoxIxBlueReplyCode.Text = beacon.IxBlueReplyCode.ToString();
            }
            if (!comboBoxIxBlueTAT.Focused)
            {
                comboBoxIxBlueTAT.Text = beacon.IxBlueTAT.ToString();
            }
        }

        private void comboBoxIxBlueReplyCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a change made while the combo has focus is sent, which filters out the Text
            // assignments made during paint.
            ComboBox cb = ((ComboBox)sender);
            if (cb.Focused)
            {
                // The decimal selection is sent as two uppercase hex digits, for example "10"
                // becomes "0A".
                int value = int.Parse(cb.Text);
                doCommandIBC(value.ToString("X2"), true);
                // The channel command is queued after the reply-code command, so the beacon
                // receives the new value before the channel is re-sent.
                doCommandCH(beacon.SwitchString, false); //announce the IBC change, for the user
                Invalidate();
            }
        }

        private void comboBoxIxBlueTAT_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = ((ComboBox)sender);
            if (cb.Focused)
            {
                // Same path as the reply code: decimal text to two hex digits, for example "30"
                // becomes "1E", then the channel command is queued after it.
                int value = int.Parse(cb.Text);
                doCommandIBT(value.ToString("X2"), true);
                doCommandCH(beacon.SwitchString, false); //announce the IBT change, for the user
                Invalidate();
            }
        }
        private void doTemplateEnable()
        {
            //Locate and Select the file
            OpenFileDialog ofd = new OpenFileDialog();
            // Only files with the .baf extension are offered.
            ofd.Filter = "Beacon Add On (*.baf)|*.baf";
            ofd.FileName = "";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show("The selected file is not a valid 'Add On' file for this beacon" +
                                "\n\n\rPlease contact Contoso Marine for a valid file",
                                "Invalid File",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }
        
        private void doSonardyneEnable()
        {
            //Locate and Select the file
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Beacon Add On (*.baf)|*.baf";
            ofd.FileName = "";

            //if success - flash the addon to the beacon and refresh the command to get the new flags etc
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The first line of the chosen file must contain the connected beacon's serial
                // number; otherwise nothing is sent and the warning is shown.
                if (isValidSonardyneFile(ofd.FileName))
                {
                    string[] fileContents = File.ReadAllLines(ofd.FileName);
                    doCommandSendSonardyne(fileContents);
                } 
                else
                {
                    MessageBox.Show("The selected file is not a valid 'Add On' file for this beacon" +
                                    "\n\n\rPlease contact Contoso Marine for a valid file",
                                    "Invalid File",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
        }

        private void doSonardyneDisable()
        {
            //Locate and Select the file
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Beacon Add On (*.baf)|*.baf";
            ofd.FileName = "";

            //if success - flash the addon to the beacon and refresh the command to get the new flags etc
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (isValidSonardyneFile(ofd.FileName))
                {
                    // Only the second line of the file is read (the first ReadLine skips the
                    // serial-number line) and sent as the single WE parameter.
                    StreamReader sr = new StreamReader(ofd.FileName);
                    string nextLine = sr.ReadLine();
                    nextLine = sr.ReadLine();
                    sr.Close();

                    // For example, a second line "ABC" gives "$BN,WE,ABC:eee\r" before
                    // doCRCInsert.
                    string command = "$BN,WE," + nextLine + ":eee\r";
                    command = doCRCInsert(command);
                    CommandDataType commandData1 = new CommandDataType();
                    commandData1.command = command;
                    commandData1.parameterName = "WE";
                    commandData1.attempt = 0;
                    // Set-style command: up to 5 attempts with a 300 ms timeout, back to Idle on
                    // success, CommandAborted on error.
                    commandData1.maxAttempts = 5;
                    commandData1.timeoutInterval = 300;
                    commandData1.timeDelayAfterCommand = 0;
                    commandData1.nextStateOnOK = MachineStates.Idle;
                    commandData1.nextStateOnErrr = MachineStates.CommandAborted;
                    commandData1.confirmResponse = false;
                    commandData1.queryCommand = false;
                    commandData1.strUIMessage = "Sonardyne WE";
                    
                    commandOutQueue.Enqueue(commandData1);
                    // A full read-back is queued behind the write, so the form reloads the
                    // beacon's flags after the change.
                    doCommandGetAll();
                    
                }
                else
                {
                    MessageBox.Show("The selected file is not a valid 'Add On' file for this beacon" +
                                    "\n\n\rPlease contact Contoso Marine for a valid file",
                                    "Invalid File",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }

        }

        private void sonardyneModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doSonardyneEnable();
        }


        private void doCommandSendSonardyne(string[] data)
        {
            try
            {
                for (int i = 1; i <= 9; i++)
                {
                    string paramName;
                    if (i == 1)
                        paramName = "WE";
                    else paramName = "W" + (i - 1).ToString();

                    // A file with fewer than 10 lines throws IndexOutOfRangeException here.
                    // Commands already enqueued stay in the queue, and the catch below only logs
                    // an event.
                    string command = "$BN," + paramName +"," + data[i] + ":eee\r";
                    command = doCRCInsert(command);
                    CommandDataType commandData1 = new CommandDataType();
                    commandData1.command = command;
                    commandData1.parameterName = paramName;
                    commandData1.attempt = 0;
                    commandData1.maxAttempts = 5;
                    commandData1.timeoutInterval = 300;
                    commandData1.timeDelayAfterCommand = 0;
                    commandData1.nextStateOnOK = MachineStates.Idle;
                    commandData1.nextStateOnErrr = MachineStates.CommandAborted;
                    commandData1.confirmResponse = false;
                    commandData1.queryCommand = false;
                    commandData1.strUIMessage = "Sonardyne " + paramName;
                    // Records the position of this command in the sequence, 1 to 9.
                    commandData1.sonardyneSubState = i;
                    // Only the last command asks for a confirmed response and moves the machine to
                    // SonardyneEnableComplete on success; the other eight return to Idle.
                    if (i == 9)
                    {
                        commandData1.nextStateOnOK = MachineStates.SonardyneEnableComplete;
                        commandData1.confirmResponse = true;
                    }
                    commandOutQueue.Enqueue(commandData1);
                }

            }
            catch
            {
                addEvent("Exception - doCommandSendSonardyne()", EventType.Error, EventCategory.Operational);
            }
        }
        private bool isValidSonardyneFile(string fileName)
        {
            bool isValid = false;

            // Any exception makes the file invalid. This includes an unreadable file, and an empty
            // file, where ReadLine returns null and Contains throws.
            try
            {
                StreamReader sr = new StreamReader(fileName);
                string nextLine = sr.ReadLine();

                // The serial number only has to appear somewhere in the first line, not match it
                // exactly.
                if (nextLine.Contains(beacon.SerialNo))
                {
                    isValid = true;
                }
                sr.Close();
            }
            catch
            {
            }
            return isValid;
        }
       

        private void enableToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            doTemplateEnable();


        }

        private void enableToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            doTemplateEnable();
        }
        private void enableToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // "1" enables and "0" disables the option. Both queue a confirmed write, then a full
            // read-back so the menu and tab reflect the beacon's new flags.
            doCommandIBE("1", true);
            doCommandGetAll();
        }

        private void disableToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            doCommandIBE("0", true);
            doCommandGetAll();
        }

      

        private void enableToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            doSonardyneEnable();
        }

        private void disableToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            doSonardyneDisable();

        }

        private void textBoxSerialNo_Validated(object sender, EventArgs e)
        {
            // Read-only boxes are skipped, so validation only sends the serial number when the
            // field was editable.
            if (!((TextBox)sender).ReadOnly)
            {
                doCommandSN(textBoxSerialNo.Text, true);
            }
        }

        private void textBoxModelNo_Validated(object sender, EventArgs e)
        {
            if (!((TextBox)sender).ReadOnly)
            {
                doCommandMN(textBoxModelNo.Text, true);
            }
        }

        //Query Battery
        private void doCommandBS()
        {
            // Query with no argument. On failure it moves to BeaconDisconnected rather than
            // CommandAborted, so a failed battery poll counts as a lost beacon.
            string command = "$BN,BS:eee\r";
            command = doCRCInsert(command);
            CommandDataType commandData1 = new CommandDataType();
            commandData1.command = command;
            commandData1.parameterName = "BS";
            commandData1.attempt = 0;
            commandData1.maxAttempts = 5;
            commandData1.timeoutInterval = 300;
            commandData1.timeDelayAfterCommand = 0;
            commandData1.nextStateOnOK = MachineStates.Idle;
            commandData1.nextStateOnErrr = MachineStates.BeaconDisconnected;
            commandData1.confirmResponse = false;
            commandData1.queryCommand = true;
            commandData1.strUIMessage = "Battery Status";
            commandOutQueue.Enqueue(commandData1);
        }
        private void doCommandID()
        {
            string command = "$BN,ID:eee\r";
            command = doCRCInsert(command);
            CommandDataType commandData1 = new CommandDataType();
            commandData1.command = command;
            commandData1.parameterName = "ID";
            commandData1.attempt = 0;
            commandData1.maxAttempts = 5;
            commandData1.timeoutInterval = 300;
            commandData1.timeDelayAfterCommand = 0;
            commandData1.nextStateOnOK = MachineStates.Idle;
            commandData1.nextStateOnErrr = MachineStates.CommandAborted;
            commandData1.confirmResponse = false;
            // A query: the response is read back, not a value written.
            commandData1.queryCommand = true;
            commandData1.strUIMessage = "Beacon ID";
            commandOutQueue.Enqueue(commandData1);
        }
        private void doCommandFM()
        {
            string command;
            
            // The factory-mode argument is computed from the serial number by the beacon object
            // and sent as two hex digits, for example 255 becomes "FF".
            int val = beacon.FactoryModeValue(beacon.SerialNo);
            command = "$BN,FM," + val.ToString("X2") + ":eee\r";

            command = doCRCInsert(command);
            CommandDataType commandData1 = new CommandDataType();
            commandData1.command = command;
            commandData1.parameterName = "FM";
            commandData1.attempt = 0;
            commandData1.maxAttempts = 5;
            commandData1.timeoutInterval = 300;
            commandData1.timeDelayAfterCommand = 0;
            commandData1.nextStateOnOK = MachineStates.Idle;
            commandData1.nextStateOnErrr = MachineStates.CommandAborted;
            commandData1.confirmResponse = false;
            commandData1.queryCommand = false;
            commandData1.strUIMessage = "Factory Mode";
            commandOutQueue.Enqueue(commandData1);
        }

        private void tabPageBatteryCharge_Paint(object sender, PaintEventArgs e)
        {
            // Each paint copies the latest battery readings into the text boxes, with units added
            // here rather than stored.
            textBoxBatteryVoltageChargeTab.Text = beacon.BatteryVoltage.ToString() + "V";
            textBoxBatteryChargeCurrent.Text = beacon.BatteryChargeCurrent.ToString() + "mA";
            textBoxBatteryTemperature.Text = beacon.BatteryTemperatureInDegC.ToString("0.00") + "°C";
            textBoxBatteryChargeMode.Text = beacon.batteryChargeModeAsText;

            // The inhibit-time and turnaround fields are only visible in engineering mode but are
            // still refreshed on every paint.
            panelEngineeringModeParameters.Visible = engineeringModeActive;
            textBoxBeaconInhibitTime.Text = beacon.InhibitTime.ToString();
            textBoxBeaconTAT.Text = beacon.TAT.ToString();

            // Each field's colour follows its state: Good is green-yellow, Warn is orange and Bad
            // is tomato. The checks are separate, so a state outside these three keeps the
            // previous colour.
            if (beacon.BatteryTemperatureState == Beacon.parameterStates.Good)
            {
                textBoxBatteryTemperature.BackColor = Color.GreenYellow;
            }
            if (beacon.BatteryTemperatureState == Beacon.parameterStates.Warn)
            {
                textBoxBatteryTemperature.BackColor = Color.Orange;
            }
            if (beacon.BatteryTemperatureState == Beacon.parameterStates.Bad)
            {
                textBoxBatteryTemperature.BackColor = Color.Tomato;
            }

            if (beacon.BatteryChargeCurrentState == Beacon.parameterStates.Good)
            {
                textBoxBatteryChargeCurrent.BackColor = Color.GreenYellow;
            }
            if (beacon.BatteryChargeCurrentState == Beacon.parameterStates.Warn)
            {
                textBoxBatteryChargeCurrent.BackColor = Color.Orange;
            }
            if (beacon.BatteryChargeCurrentState == Beacon.parameterStates.Bad)
            {
                textBoxBatteryChargeCurrent.BackColor = Color.Tomato;
            }

            if (beacon.BatteryVoltageState == Beacon.parameterStates.Good)
            {
                textBoxBatteryVoltageChargeTab.BackColor = Color.GreenYellow;
            }
            if (beacon.BatteryVoltageState == Beacon.parameterStates.Warn)
            {
                textBoxBatteryVoltageChargeTab.BackColor = Color.Orange;
            }
            if (beacon.BatteryVoltageState == Beacon.parameterStates.Bad)
            {
                textBoxBatteryVoltageChargeTab.BackColor = Color.Tomato;
            }

            if (beacon.BatteryChargeModeState == Beacon.parameterStates.Good)
            {
                textBoxBatteryChargeMode.BackColor = Color.GreenYellow;
            }
            if (beacon.BatteryChargeModeState == Beacon.parameterStates.Warn)
            {
                textBoxBatteryChargeMode.BackColor = Color.Orange;
            }
            if (beacon.BatteryChargeModeState == Beacon.parameterStates.Bad)
            {
                textBoxBatteryChargeMode.BackColor = Color.Tomato;
            }
        }
        private void buttonFactoryModeEnable_Click(object sender, EventArgs e)
        {
            doCommandFM();
        }
        private void doCommandVBC(string value)
        {
            // With no flag, the command is queued without waiting for a confirming response.
            doCommandVBC(value, false);
        }
        
        private void doCommandVBC(string value, bool confirmResponse)
        {
            string command = "$BN,VBC," + value + ":eee\r";
            
            command = doCRCInsert(command);
            CommandDataType commandData1 = new CommandDataType();
            commandData1.command = command;
            // "?" turns the command into a query and records no value. Any other text is sent as
            // the new value and also stored in parameterValue.
            if (value == "?") 
            {
                commandData1.parameterName = "VBC";
                commandData1.queryCommand = true;
            }
            else 
            {
                commandData1.parameterName = "VBC";
                commandData1.parameterValue = value;
                commandData1.queryCommand = false;
            }

            commandData1.confirmResponse = confirmResponse;
            commandData1.timeDelayAfterCommand = 0;
            commandData1.attempt = 0;
            commandData1.maxAttempts = 5;
            // This command waits 1000 ms per attempt, longer than the 300 ms the other builders
            // here use.
            commandData1.timeoutInterval = 1000;
            commandData1.nextStateOnOK = MachineStates.Idle;
            commandData1.nextStateOnErrr = MachineStates.CommandAborted;
            commandData1.strUIMessage = "VNav ID";
            commandOutQueue.Enqueue(commandData1);
        }

        private void doCommandBE(int value)
        {
            // The integer is sent as plain decimal text, for example 0 gives "$BN,BE,0:eee\r".
            string command = "$BN,BE," + value.ToString() + ":eee\r";
            command = doCRCInsert(command);
            CommandDataType commandData1 = new CommandDataType();
            commandData1.command = command;
            commandData1.parameterName = "BE";
            commandData1.attempt = 0;
            commandData1.maxAttempts = 5;
            commandData1.timeoutInterval = 300;
            commandData1.timeDelayAfterCommand = 0;
            commandData1.nextStateOnOK = MachineStates.Idle;
            commandData1.nextStateOnErrr = MachineStates.CommandAborted;
            commandData1.confirmResponse = false;
            commandData1.queryCommand = false;
            commandData1.strUIMessage = "Turn Off Charging";
            commandOutQueue.Enqueue(commandData1);
        }

        /// <summary>
        /// USB added/inserted detection
        /// </summary>
        private static void AddInsertUSBHandler()
        {
            // Subscribes to WMI creation events in the root\CIMV2 namespace. It is static, so the
            // watcher and flag are shared by the whole process.
            ManagementScope scope = new ManagementScope("root\\CIMV2");
            scope.Options.EnablePrivileges = true;

            try
            {

                WqlEventQuery insertionQuery = new WqlEventQuery();

                insertionQuery.EventClassName = "__InstanceCreationEvent";
                // WMI polls for new instances once a second, so an insertion can be reported up to
                // about a second late.
                insertionQuery.WithinInterval = new TimeSpan(0, 0, 1);
                // Matches any new logical device, not only USB ones; the vendor filter is applied
                // in USBAdded.
                insertionQuery.Condition = @"TargetInstance ISA 'CIM_LogicalDevice'";

                usbWatcher = new ManagementEventWatcher(scope, insertionQuery);
                usbWatcher.EventArrived += new EventArrivedEventHandler(USBAdded);

                usbWatcher.Start();

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // On a setup failure the message only goes to the console, and a watcher already
                // created is stopped so it raises no events.
                if (usbWatcher != null) { usbWatcher.Stop(); }
            }
        }
        /// <summary>
        /// Runs on a WMI event thread, not the UI thread, so it only sets the static USBInserted
        /// flag and leaves UI work to code that reads the flag.
        /// </summary>
        public static void USBAdded(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject device = (ManagementBaseObject)e.NewEvent.Properties["TargetInstance"].Value;
            string deviceID = (string)device.Properties["DeviceID"].Value;

            // The device ID is matched by substring, so any device whose ID contains "VID_"
            // followed by vendorID sets the flag.
            if (deviceID.Contains("VID_" + vendorID))
            {
                USBInserted = true;
            }
        }

        private void updateComPortMenu()
        {
            //update com port list
            string[] ports = SerialPort.GetPortNames();
            // Sorting gives a stable order so the menu lists ports alphabetically, for example
            // COM1, COM10, COM3.
            Array.Sort(ports);

            // The menu is rebuilt only when the number of ports changes; each item is named after
            // its port so the click handler and the check-mark code can use Name as the port.
            if (MenuItemComPort.DropDownItems.Count != ports.Length)
            {
                MenuItemComPort.DropDownItems.Clear();
                foreach (string port in ports)
                {

                    ToolStripMenuItem menuItem = new ToolStripMenuItem(port);
                    menuItem.Name = port;
                    menuItem.Click += new EventHandler(MenuItemComPort_Click);
                    MenuItemComPort.DropDownItems.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Returns a port in current that is not in prev. For example, prev {COM1, COM3} and
        /// current {COM1, COM3, COM4} give "COM4". With several new ports the last one in current
        /// wins, and with none the result is null.
        /// </summary>
        private string getNewComPortName(string[] prev, string[] current)
        {
            string returnVal = null;

            foreach (string item in current)
            {
                bool found = false;
                if (prev.Contains(item))
                {
                    found = true;
                }

                if (!found)
                {
                    returnVal = item;
                }
            }

            return returnVal;
        }

        private void writeToLogFile(string data, bool directionOut)
        {
            // Nothing is written unless logging is switched on from the menu.
            StreamWriter logFile = null;
            if (logToFile == true)
            {
                try
                {

                    // Opens LogFile.txt in the process's current directory for appending with
                    // ISO-8859-1 encoding, and closes it after every write. The direction is shown
                    // as "->" for sent and "<-" for received, and the data is written as is.
                    logFile = new StreamWriter("LogFile.txt", true, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                    if (directionOut) logFile.Write(DateTime.Now.ToLongTimeString() + " - " + currentSerialPort + " -> " + data);
                    else logFile.Write(DateTime.Now.ToLongTimeString() + " - " + currentSerialPort + " <- " + data);
                    logFile.Close();
                }
                catch
                {
                    // Write failures are swallowed after closing the file, so logging never
                    // interrupts serial traffic.
                    if (logFile != null) logFile.Close();
                }
            }
        }

        private void writeToLogFile(string data)
        {
            StreamWriter logFile = null;
            if (logToFile == true)
            {
                try
                {

                    logFile = new StreamWriter("LogFile.txt", true, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                    // This overload uses the full date and time and adds a carriage return, unlike
                    // the directional overload, which writes the data as given.
                    logFile.Write(DateTime.Now.ToString() + " - " + data + "\r");
                    logFile.Close();
                }
                catch
                {
                    if (logFile != null) logFile.Close();
                }
            }
        }

        //delegate of notifyEngineeringMode
        public void notifyEngineeringMode(bool active)
        {
            // Only logs the change to the event list; the engineering mode flag itself is set
            // elsewhere.
            if (active)
            {
                addEvent("Engineering Mode Enabled", EventType.Warn, EventCategory.Operational);
            }
            else
            {
                addEvent("Engineering Mode Disabled", EventType.Warn, EventCategory.Operational);
            }
        }

        private void BeaconConfig_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+E opens the engineering dialog. When engineering mode is off, a password
            // check comes first.
            if (e.Alt && e.Control)
            {
                if (e.KeyCode == Keys.E)
                {
                    if (!engineeringModeActive)
                    {
                        // If no password was loaded, the user is told the default is in use and
                        // the flag is set so the notice is shown once.
                        if (!passwordFound)
                        {
                            MessageBox.Show("Password missing, restoring default password");
                            passwordFound = true;
                        }
                        EnterPassword ep = new EnterPassword("Please enter Engineering mode password");
                        if (ep.ShowDialog() == DialogResult.OK)
                        {
                            // The entered text is passed through Encryption.doEncrypt and compared
                            // with the stored value; a mismatch closes silently without any
                            // message.
                            if (Encryption.doEncrypt(ep.password) == password)
                            {
                                EngineeringDialog engDlg = new EngineeringDialog(this);
                                engDlg.ShowDialog();
                            }

                        }
                    }
                    else
                    {
                        // While engineering mode is already active, the dialog opens without
                        // asking for the password.
                        EngineeringDialog engDlg = new EngineeringDialog(this);
                        engDlg.ShowDialog();
                    }

                }
            }
        }

        private void sendSigma2()
        {
            // The channel is sent first with any "/" removed, for example "12/34" becomes "1234",
            // followed by the settings command.
            doCommandCH(comboBoxChannelNo.SelectedValue.ToString().Replace("/",""), true);
            
            // WU is used as selected, then INT and RP are each padded to two digits. For example,
            // WU "1", INT "5" and RP "3" give "10503".
            string sigmaCmd = comboBoxWU.SelectedItem.ToString() // WU
                            + int.Parse(comboBoxInt.SelectedItem.ToString()).ToString("00") // INT
                            + int.Parse(comboBoxReply.SelectedItem.ToString()).ToString("00"); // RP

            doCommandSC(sigmaCmd);
        }
        private void comboBoxWU_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Each of the three combos sends the whole channel and settings pair when the user
            // commits a choice, not only the field that changed.
            sendSigma2();
        }

        private void comboBoxInt_SelectionChangeCommitted(object sender, EventArgs e)
        {
            sendSigma2();
        }

        private void comboBoxReply_SelectionChangeCommitted(object sender, EventArgs e)
        {
            sendSigma2();
        }

        public void commandOutQueueClear()
        {
            // Drops every queued command that has not been sent yet; a command already in progress
            // is handled elsewhere.
            commandOutQueue.Clear();
        }

        private void launchMultiFire()
        {
            // With a beacon connected, the user is warned first and the wizard opens only if the
            // beacon has disconnected by the time the warning is dismissed. Show is modeless, so
            // the main form stays usable.
            if (beaconConnected)
            {
                string strMessage = "Please disconnect beacon";
                string strCaption = "Warning";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(strMessage, strCaption, buttons, MessageBoxIcon.Warning);
                if (result == DialogResult.OK) 
                {
                    if (!beaconConnected)
                    { 
                        MultifireConfig multifireConfigDialog = new MultifireConfig(this);
                        multifireConfigDialog.Show();
                    }
                }
            }
            else {
                MultifireConfig multifireConfigDialog = new MultifireConfig(this);
                multifireConfigDialog.Show();
            }
        }

        private void multiFireWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchMultiFire();
        }

        private void toolStripButtonMultiFireWizard_Click(object sender, EventArgs e)
        {
            launchMultiFire();
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles file logging and keeps the menu check mark in step with logToFile.
            if (logToolStripMenuItem.Checked)
            {
                logToolStripMenuItem.Checked = false;
                logToFile = false;
            }
            else
            {
                logToolStripMenuItem.Checked = true;
                logToFile = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose; the static
            // USB watcher is not part of it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
