/*
 * Keeps the beacon setup form in step with the connected beacon and moves its settings to and from
 * files. The paint handlers read the shared `beacon` object and show, hide or refresh tabs, text
 * boxes, combo boxes and status labels. The user-event handlers send commands to change the beacon
 * and usually re-read it with `doCommandGetAll`. A .bcf file is written from `beacon.ToString()`
 * and read back key by key into `beacon`, then pushed with `doCommandSetAll`. A separate system
 * file holds port and password settings. The channel combo boxes are filled from a `DataSet` table
 * built from ChannelData.dat, and the nine-row `quickSetValues` table links ACA, TAT and channel
 * triples to the A1–C3 quick-set buttons.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Beacon_Configuration_1000_Series
{
    public partial class BeaconConfig : Form
    {
        /// <summary>
        /// Runs on every repaint of the form. It first adds or removes the optional tabs to match
        /// the beacon's capabilities, then fills or clears the fields. Each tab is added only when
        /// it is absent and removed only when it is present, so repeated paints never duplicate a
        /// tab.
        /// </summary>
        private void BeaconConfig_Paint(object sender, PaintEventArgs e)
        {
            
            if (beacon.IxBlueEnabled)
            {
                if (!tabPageSetup.TabPages.Contains(tabPageIxBlueSetup))
                {
                    // With exactly two pages, the iXBlue tab is inserted between them so it sits
                    // second. With any other count it is appended at the end.
                    if (tabPageSetup.TabPages.Count == 2)
                    {
                        tabPageSetup.TabPages.Insert(1, tabPageIxBlueSetup);
                    } else {
                        tabPageSetup.TabPages.Add(tabPageIxBlueSetup);
                    }
                }
            } else {
                if (tabPageSetup.TabPages.Contains(tabPageIxBlueSetup))
                {
                    tabPageSetup.TabPages.Remove(tabPageIxBlueSetup);
                }
            }
            // The Sonardyne and battery tabs are always appended, so their place in the tab strip
            // depends on the order in which their flags turned on.
            if (beacon.SonardyneWidebandEnabled)
            {
                if (!tabPageSetup.TabPages.Contains(tabPageSonardyneSetup))
                {
                    tabPageSetup.TabPages.Add(tabPageSonardyneSetup);
                }
            } else {
                if (tabPageSetup.TabPages.Contains(tabPageSonardyneSetup))
                {
                    tabPageSetup.TabPages.Remove(tabPageSonardyneSetup);
                }
            }

            if (beacon.Is1200or1300Series)
            {
                if (!tabPageSetup.TabPages.Contains(tabPageBatteryCharge))
                {
                    tabPageSetup.TabPages.Add(tabPageBatteryCharge);
                }
            } else {
                if (tabPageSetup.TabPages.Contains(tabPageBatteryCharge))
                {
                    tabPageSetup.TabPages.Remove(tabPageBatteryCharge);
                }
            }

            // Invalidating the status strip and its children makes `statusStrip_Paint` run, so the
            // connection and mode labels follow each form repaint.
            statusStrip.Invalidate(true);

            // Fields are filled only when the beacon is both connected and ready; otherwise the
            // else branch blanks them.
            if ((beaconConnected) && (beaconReady))
            {

                // Update tabs which show variable beacon parameters
                tabPageSonardyneSetup.Invalidate();
                tabPageIxBlueSetup.Invalidate();


                // The model and serial boxes are skipped while focused, so a repaint never
                // overwrites text the user is typing (they are editable in engineering mode).
                if (!textBoxModelNo.Focused)
                {
                    textBoxModelNo.Text = beacon.ModelNo;
                }

                if (!textBoxSerialNo.Focused)
                {
                    textBoxSerialNo.Text = beacon.SerialNo;
                }

                textBoxBatteryVoltage.Text = beacon.BatteryVoltage.ToString("0.00V");

                textBoxDepthTelmetryStatus.Text = (beacon.DepthTelemetryOn) ? "On" : "Off";

                buttonSendDTCommand.Text = (beacon.DepthTelemetryOn) ? "Turn Off" : "Turn On";

                // -1 marks a revision that is not known and is shown as "Unknown". Any other value
                // gets two decimals, for example 2.1 becomes "2.10".
                if (beacon.FirmwareMCURevision == -1)
                {
                    textBoxFirmwareRevision.Text = "Unknown";
                }
                else
                {
                    textBoxFirmwareRevision.Text = beacon.FirmwareMCURevision.ToString("0.00");
                }

                // For 1200 and 1300 series beacons the DSP revision and depth telemetry fields
                // show "N/A". This replaces the On/Off text set a few lines above.
                if (!beacon.Is1200or1300Series)
                {
                    if (beacon.FirmwareDSPRevision == -1)
                    {
                        textBoxDSPRevision.Text = "Unknown";
                    }
                    else
                    {
                        textBoxDSPRevision.Text = beacon.FirmwareDSPRevision.ToString("0.00");
                    }
                } else {
                    textBoxDSPRevision.Text = "N/A";
                    textBoxDepthTelmetryStatus.Text = "N/A";
                }


                textBoxChannelNo.Text = beacon.SwitchString;

                // The depth telemetry button only works for depth beacons, while its caption still
                // follows `DepthTelemetryOn`.
                buttonSendDTCommand.Enabled = beacon.IsDepthBeacon;


                comboBoxChannelMode.Enabled = true;
                comboBoxChannelNo.Enabled = true;
              


                // Brings the channel mode and channel combo boxes into line with the beacon's
                // current channel; see `updateFromChannelNo`.
                updateFromChannelNo();

                richTextBox1.Enabled = true;


                // `QuickSetChannelString` is null when no quick-set row matches the beacon's ACA,
                // TAT and channel, so the label is then hidden.
                if (QuickSetChannelString != null)
                {
                    textBoxQuickSetChannelNo.Visible = true;
                    textBoxQuickSetChannelNo.Text = "Quick Set Channel " + QuickSetChannelString;
                }
                else
                {
                    textBoxQuickSetChannelNo.Visible = false;
                }

                // The VNav ID is shown padded to four digits, for example 7 becomes "0007".
                textBoxVnavID.Text = beacon.VNavID.ToString("0000");
                
            }
            else
            {
                // While disconnected or not ready, every field is cleared and the channel pickers
                // are reset to their placeholder at index 0. Either list may be empty (the mode
                // list has no entries without ChannelData.dat), hence the count checks.
                textBoxModelNo.Text = "";
                textBoxSerialNo.Text = "";
                textBoxBatteryVoltage.Text = "";
                textBoxDepthTelmetryStatus.Text = "";
                textBoxFirmwareRevision.Text = "";
                textBoxDSPRevision.Text = "";
                textBoxChannelNo.Text = "";
                textBoxSonardyneSerialNo.Text = "";
                textBoxACAValue.Text = "";

                comboBoxChannelMode.Enabled = false;
                comboBoxChannelNo.Enabled = false;
                if (comboBoxChannelMode.Items.Count != 0)
                {
                    comboBoxChannelMode.SelectedIndex = 0;
                }
                
                if (comboBoxChannelNo.Items.Count != 0)
                {
                    comboBoxChannelNo.SelectedIndex = 0;
                }

                textBoxComboBoxChannelNo.Text = "";

                richTextBox1.Enabled = false;

                textBoxQuickSetChannelNo.Visible = false;

                textBoxVnavID.Text = "";

                groupBoxSigma2.Enabled = false;
            }

            // Model and serial number become editable only in engineering mode. This runs on every
            // paint, connected or not.
            textBoxModelNo.ReadOnly = engineeringModeActive ? false : true;
            textBoxSerialNo.ReadOnly = engineeringModeActive ? false : true;

            // The description is kept in `beacon` with "<CR>" in place of each newline.
            // `richTextBox1_TextChanged` does the reverse mapping when the user edits it.
            richTextBox1.Text = beacon.Description.Replace("<CR>", "\n");

            tabPageBatteryCharge.Invalidate();

            
        }

        /// <summary>
        /// The radio button's Tag holds its 1-based quick-set number as a string. Subtracting one
        /// gives the row of `quickSetValues`, so Tag "4" uses row 3. Columns 1 to 3 of that row are
        /// passed as ACA, TAT and channel, and `doCommandGetAll` then re-reads the beacon so the
        /// form reflects the result.
        /// </summary>
        private void radioButtonQuickSet_Click(object sender, EventArgs e)
        {
            int channel = int.Parse((string)((RadioButton)sender).Tag) - 1;
            doQuickSetCommand(quickSetValues[channel,1], quickSetValues[channel,2], quickSetValues[channel,3]);
         
            doCommandGetAll();
        }

        /// <summary>
        /// Sends the quick-set row with the given 0-based index. Unlike the radio button handler,
        /// it does not re-read the beacon afterwards.
        /// </summary>
        private void doQuickSetProcessing(int quickSetChannel)
        {

            doQuickSetCommand(quickSetValues[quickSetChannel, 1], quickSetValues[quickSetChannel, 2], quickSetValues[quickSetChannel, 3]);



        }

        /// <summary>
        /// Looks through all nine rows for one whose column 0 equals `quickSetName`. Every matching
        /// row sends its commands, and a name with no match sends nothing.
        /// </summary>
        private void doQuickSetProcessing(string quickSetName)
        {
            for (int i = 0; i <= 8; i++)
            {
               
                if (quickSetValues[i, 0] == quickSetName)
                {
                    doQuickSetCommand(quickSetValues[i, 1], quickSetValues[i, 2], quickSetValues[i, 3]);
                }
            }


         }


        /// <summary>
        /// Turns the 1-based match from `quickSetChannelCompare` into a bank letter and a position.
        /// 1–3 map to A1–A3, 4–6 to B1–B3 and 7–9 to C1–C3; for example, 5 becomes 5−3=2, giving
        /// "B2". A result of 0 returns null.
        /// </summary>
        private string QuickSetChannelString
        {
            get
            {
                int quickSetChannel = quickSetChannelCompare();
                StringBuilder quickSetString = new StringBuilder();

                switch (quickSetChannel)
                {
                    case 0:
                        return null;
                    case 1:
                    case 2:
                    case 3:
                        quickSetString.Append("A" + quickSetChannel.ToString());
                        break;

                    case 4:
                    case 5:
                    case 6:
                        quickSetChannel = quickSetChannel - 3;
                        quickSetString.Append("B" + quickSetChannel.ToString());
                        break;

                    case 7:
                    case 8:
                    case 9:
                        quickSetChannel = quickSetChannel - 6;
                        quickSetString.Append("C" + quickSetChannel.ToString());
                        break;
                }

                return quickSetString.ToString();


            }
        }

        /// <summary>
        /// Compares each of the nine rows with the beacon: column 1 against the Sonardyne serial
        /// number, column 2 against the TAT multiple as a decimal string, and column 3 against the
        /// channel string. It returns the 1-based index of a fully matching row, or 0 when none
        /// match. The loop does not stop early, so if several rows match, the last one wins.
        /// </summary>
        private int quickSetChannelCompare()
        {
            int quickSetChannel = 0;
            for (int i = 0; i <= 8; i++)
            {
                if (quickSetValues[i, 1] == beacon.SonarydyneSerialNo)
                {
                    if (quickSetValues[i, 2] == beacon.SonardyneTATMultiple.ToString())
                    {
                        if (quickSetValues[i, 3] == beacon.SwitchString)
                        {
                            quickSetChannel = i + 1;
                        }
                    }
                }
            }


            return quickSetChannel;
        }


        /// <summary>
        /// Sends the three quick-set values as three commands in this order: MS with the ACA, MT
        /// with the TAT, then CH with the channel.
        /// </summary>
        private void doQuickSetCommand(string ACA, string TAT, string channel)
        {
            doCommandMS(ACA, true);
            doCommandMT(TAT, true);
            doCommandCH(channel, true);
        }

        /// <summary>
        /// The focus check means only a user's choice sends commands. The programmatic
        /// `SelectedIndex` change in `tabPageSonardyneSetup_Paint` happens while the box is not
        /// focused and so sends nothing.
        /// </summary>
        private void comboBoxSonardyneTATMultiple_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (comboBox.Focused)
            {
                // The index is 0-based and the TAT multiple 1-based, so index 0 sends 1. "X1"
                // writes it as hex, so index 9 gives 10, sent as "A".
                int MT = comboBox.SelectedIndex + 1;
                doCommandMT(MT.ToString("X1"), true);
                // After MT, the current channel is sent again with CH, and then the whole beacon
                // is re-read before the form is repainted.
                doCommandCH(beacon.SwitchString, false);
                doCommandGetAll();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The same focus guard applies here. The ACA text box is rebuilt from the two halves
        /// first, because MS sends that text box's value.
        /// </summary>
        private void comboBoxSonardyneACA_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).Focused)
            {

                updateACATextBox();

                doCommandMS(textBoxACAValue.Text, true);
                doCommandCH(beacon.SwitchString, false);
                doCommandGetAll();
            }
        }

        /// <summary>
        /// Both halves must parse as a byte, or `byte.Parse` throws. Each half is padded to two
        /// digits, so 3 and 7 give "0307"; a value above 99 adds a third digit to its half.
        /// </summary>
        private void updateACATextBox()
        {
            byte high = byte.Parse(comboBoxSonardyneACAHigh.Text);
            byte low = byte.Parse(comboBoxSonardyneACALow.Text);

            textBoxACAValue.Text = high.ToString("00") + low.ToString("00");
        }

        /// <summary>
        /// Writes to the path remembered by the last successful open or save. The toolbar Save
        /// button is enabled only when such a path exists (see `toolStrip_Paint`).
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveBeaconConfigurationFile(beaconConfigFileCurrentlyLoaded);
        }

        /// <summary>
        /// Lets the user pick a .bcf file; cancelling the dialog does nothing.
        /// </summary>
        public void openBeaconConfigFile()
        {
            OpenFileDialog openConfigDialog = new OpenFileDialog();
            openConfigDialog.Filter = "Beacon Config (*.bcf)|*.bcf";
            openConfigDialog.FileName = "";

            if (openConfigDialog.ShowDialog() == DialogResult.OK)
            {
                openBeaconConfigFile(openConfigDialog.FileName);
            }
        }

        /// <summary>
        /// Reads the file into `beacon` and sends all settings to the beacon only if reading
        /// succeeded. Any exception in this method is swallowed after closing the reader, so a
        /// failed open leaves no event in the list.
        /// </summary>
        public void openBeaconConfigFile(string fileToOpen)
        {
            System.IO.StreamReader file = null;

            try
            {
                file = new System.IO.StreamReader(fileToOpen);
                // `processBeaconConfigFile` catches its own parse errors and returns false for
                // them, which leads to the "Invalid Configuration" event below. Settings it had
                // already applied stay in `beacon` and are not sent.
                bool configProcessed = processBeaconConfigFile(file);
                file.Close();

                if (configProcessed)
                {
                    doCommandSetAll();

                    // Remembering the path enables the plain Save button, as shown in
                    // toolStrip_Paint.
                    beaconConfigFileCurrentlyLoaded = fileToOpen;

                    addEvent("Beacon Config File Applied - " + System.IO.Path.GetFileNameWithoutExtension(fileToOpen), EventType.Tick, EventCategory.Operational);
                }
                else
                {
                    addEvent(System.IO.Path.GetFileNameWithoutExtension(fileToOpen) + " - Invalid Configuration for Currently Connected Beacon", EventType.Error, EventCategory.Operational);
                }

            }
            catch
            {
                if (file != null)
                {
                    file.Close();
                }
            }
        }

        /// <summary>
        /// Save As: asks for a file name and saves through the overload below; cancelling does
        /// nothing.
        /// </summary>
        public void saveBeaconConfigurationFile()
        {
            SaveFileDialog saveConfigDialog = new SaveFileDialog();
            saveConfigDialog.Filter = "Beacon Config (*.bcf)|*.bcf";
            saveConfigDialog.FileName = "";

            if (saveConfigDialog.ShowDialog() == DialogResult.OK)
            {
                saveBeaconConfigurationFile(saveConfigDialog.FileName);
              

            }
        }

        /// <summary>
        /// Writes a header line, the current date and time, and the running assembly's version,
        /// then the beacon's own text form. Only lines whose keys `processBeaconConfigFile` knows
        /// are read back; the header, Date and Software Revision lines are passed over. Only
        /// `UnauthorizedAccessException` is caught here, shown in a message box, and returned as
        /// false; other exceptions reach the caller.
        /// </summary>
        public bool saveBeaconConfigurationFile(string fileName)
        {
            bool isOk = false;
            try
            {
                System.IO.StreamWriter configFile = new System.IO.StreamWriter(fileName, false);
                configFile.WriteLine("[1000 Series Beacon Configuration File]");
                configFile.WriteLine("Date = {0}", DateTime.Now);
                configFile.WriteLine("Software Revision = {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

                configFile.Write(beacon.ToString());



                configFile.Close();
                // The result becomes true only after the writer has closed, and only then is this
                // path remembered for plain Save.
                isOk = true;

                beaconConfigFileCurrentlyLoaded = fileName;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Cannot save beacon configuration file", "Save System Configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return isOk;
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveBeaconConfigurationFile();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openBeaconConfigFile();
        }

        /// <summary>
        /// Reads `key = value` lines until the end of the stream or the first empty line. Each line
        /// is tested against every known key prefix. Splitting on '=' and ',' with empty parts
        /// removed puts the text after the first delimiter in element 1; any further comma or
        /// equals sign starts a new element. As a result, a Description containing a comma keeps
        /// only the part before it. The SonardyneACA line fills `SonarydyneSerialNo`.
        /// </summary>
        private bool processBeaconConfigFile(System.IO.StreamReader file)
        {
            string[] myStringArray = null;
            char[] delimiterChars = { '=', ',' };
            string config_line = "";
            bool continue_loop = true;

            // The spread-spectrum check sets this to false, and so does a parse exception, which
            // ends the loop with the settings read so far left in the beacon object.
            bool configOk = true; //assume will be ok...

            try
            {

                while (continue_loop)
                {
                    config_line = file.ReadLine();


                    if (config_line == null)
                    {
                        continue_loop = false;
                    }
                    else if (config_line.Length == 0)
                    {
                        continue_loop = false;
                    }
                    else
                    {
                        if (config_line.StartsWith("ChannelNo"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                            // The channel is read as hex, so "1A" is 26. Only its low byte is
                            // passed to the spread-spectrum check. A spread-spectrum channel on a
                            // beacon that does not support it logs a warning and marks the file
                            // invalid, but reading continues.
                            UInt32 newChannelValue = Convert.ToUInt32(myStringArray[1], 16);

                            if (beacon.IsSpreadSpectrumChannelNo((byte)newChannelValue) && !beacon.IsSpreadSpectrumCompatible)
                            {
                                addEvent("No Spread Spectrum Support on connected Beacon", EventType.Warn, EventCategory.Operational);
                                configOk = false;
                            }
                            else
                            {
                                beacon.SwitchString = myStringArray[1];
                            }
                        }

                        if (config_line.StartsWith("DepthModeOn"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            
                            // Only the exact text "True" turns depth mode on; anything else counts
                            // as off. A non-depth beacon logs a warning only when the file asks
                            // for depth mode on.
                            bool newModeOn = (myStringArray[1] == "True") ? true : false;

                            if (beacon.IsDepthBeacon)
                            {
                                beacon.DepthTelemetryOn = newModeOn;
                            }
                            else
                            {
                                if (newModeOn) addEvent("No depth support on connected beacon - unable to turn on", EventType.Warn, EventCategory.Operational);
                            }
                        }


                        if (config_line.StartsWith("SonardyneACA"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                            // With no value after the key, the property is left as it was. The
                            // iXBlue, VNavID and SigmaCode lines have no such check, so a missing
                            // or non-numeric value throws and ends reading as invalid.
                            if (myStringArray.Length > 1)
                            {
                                beacon.SonarydyneSerialNo = myStringArray[1];
                            }
                        }


                        if (config_line.StartsWith("SonardyneTATMultiple"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                            if (myStringArray.Length > 1)
                            {
                                beacon.SonardyneTATMultiple = Convert.ToInt32(myStringArray[1]);
                            }
                        }


                        if (config_line.StartsWith("Description"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                            if (myStringArray.Length > 1)
                            {
                                beacon.Description = myStringArray[1];
                            }
                        }

                        if (config_line.StartsWith("IxBlueTAT"))
                        {

                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            beacon.IxBlueTAT = Convert.ToInt32(myStringArray[1]);

                        }
                        if (config_line.StartsWith("IxBlueReplyCode"))
                        {


                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            beacon.IxBlueReplyCode = Convert.ToInt32(myStringArray[1]);
                            
                        }
                        if (config_line.StartsWith("VNavID"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            beacon.VNavID = Convert.ToInt32(myStringArray[1]);
                        }

                        if (config_line.StartsWith("SigmaCode"))
                        {
                            myStringArray = config_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            beacon.SigmaCode = myStringArray[1];
                        }


                    }
                }
            }
            catch
            {
                // Any exception stops reading and marks the file invalid. Lines already read stay
                // applied to `beacon`.
                configOk = false;
            }


            // Repaints so the form shows whatever was loaded into `beacon`, even on failure.
            this.Invalidate();

            return configOk;
        }

        /// <summary>
        /// `textBoxModelNo` keeps focus after this, and while it does, `BeaconConfig_Paint` leaves
        /// its text unchanged.
        /// </summary>
        private void toolStripButtonOpenBeaconConfigFile_Click(object sender, EventArgs e)
        {
            textBoxModelNo.Focus();
            openBeaconConfigFile();
        }

        /// <summary>
        /// Every edit is copied straight back into `beacon.Description`, with each newline stored
        /// as "&lt;CR&gt;". This mirrors the conversion in `BeaconConfig_Paint`.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            RichTextBox richTextBox = (RichTextBox)sender;
            beacon.Description = richTextBox.Text.Replace("\n", "<CR>");
        }

        /// <summary>
        /// Plain Save needs both a remembered file and a connected beacon. Save As, Open and the
        /// setup menu need only the connection, and the programmer menu needs
        /// `beaconProgrammerPath` to be set.
        /// </summary>
        private void toolStrip_Paint(object sender, PaintEventArgs e)
        {
            toolStripButtonSaveBeaconConfigFile.Enabled = (beaconConfigFileCurrentlyLoaded != null) && beaconConnected;

            toolStripButtonSaveAsBeaconConfigFile.Enabled = beaconConnected;

            if (toolStripButtonSaveBeaconConfigFile.Enabled)
            {
                // The tooltip names the remembered file without its folder or extension.
                toolStripButtonSaveBeaconConfigFile.ToolTipText = "Save (" + System.IO.Path.GetFileNameWithoutExtension(beaconConfigFileCurrentlyLoaded) + ")";
            }
            MenuItemBeaconProgrammer.Enabled = beaconProgrammerPath != null;
            toolStripButtonOpenBeaconConfigFile.Enabled = beaconConnected;
            beaconSetupToolStripMenuItem.Enabled = beaconConnected;
        }


        /// <summary>
        /// Shows the COM port, the connection state (in red when disconnected), factory mode and
        /// the ENGINEERING label, refreshed by the `Invalidate(true)` in `BeaconConfig_Paint`.
        /// </summary>
        private void statusStrip_Paint(object sender, PaintEventArgs e)
        {
            toolStripStatusLabelComPort.Text = currentSerialPort;

            if (beaconConnected)
            {
                toolStripStatusLabelBeaconConnected.Text = "Connected";
                toolStripStatusLabelBeaconConnected.ForeColor = SystemColors.ControlText;
            }
            else
            {
                toolStripStatusLabelBeaconConnected.Text = "Disconnected";
                toolStripStatusLabelBeaconConnected.ForeColor = Color.Red;
            }

            toolStripStatusLabelFactoryMode.Text = (beacon.FactoryMode) ? "Factory Mode" : "";

            if (engineeringModeActive)
            {
                toolStripStatusLabelMode.Text = "ENGINEERING";
                toolStripStatusLabelMode.Visible = true;
            } else {
                toolStripStatusLabelMode.Visible = false;
            }
            
        }

        /// <summary>
        /// Toggles depth telemetry: it sends "00" when telemetry is on and "01" when it is off. For
        /// beacons that are not DT-command compliant, the beacon is then re-read so the On/Off
        /// state shown comes from the beacon.
        /// </summary>
        private void buttonSendDTCommand_Click(object sender, EventArgs e)
        {
            doCommandDT((beacon.DepthTelemetryOn) ? "00" : "01", true);

            if (!beacon.IsDTCommandCompliant)
            {
                doCommandGetAll();
            }

        }

        /// <summary>
        /// The wideband group works only when the beacon is both wideband compatible and has
        /// wideband enabled. The other fields refresh on every paint of this tab.
        /// </summary>
        private void tabPageSonardyneSetup_Paint(object sender, PaintEventArgs e)
        {
            groupBoxSonardyneWideband.Enabled = (beacon.IsSonardyneWidebandCompatible && beacon.SonardyneWidebandEnabled);

            textBoxSonardyneSerialNo.Text = beacon.SonarydyneSerialNo;


            // A TAT multiple of 1 selects index 0. The box is left alone while focused, so a
            // repaint never undoes a choice the user is making.
            if ((comboBoxSonardyneTATMultiple.SelectedIndex != (beacon.SonardyneTATMultiple - 1)) && !comboBoxSonardyneTATMultiple.Focused)
            {
                comboBoxSonardyneTATMultiple.SelectedIndex = beacon.SonardyneTATMultiple - 1;
            }

            //Update comboboxes - careful of putting 2nd one first - it may regain the focus from the first one...

            if ((textBoxSonardyneSerialNo.Text.Length >= 4) && !comboBoxSonardyneACAHigh.Focused)
            {
                // The serial number is split into two two-digit ACA halves, so one shorter than
                // four characters is left alone. For example, "0307" gives "03" and "07".
                comboBoxSonardyneACAHigh.Text = textBoxSonardyneSerialNo.Text.Substring(0, 2);
            }

            if ((textBoxSonardyneSerialNo.Text.Length >= 4) && !comboBoxSonardyneACALow.Focused)
            {
                comboBoxSonardyneACALow.Text = textBoxSonardyneSerialNo.Text.Substring(2, 2);
            }

            // Exactly one quick-set radio button is checked when a row matches, and none when the
            // compare returns 0.
            int quickSetChannel = quickSetChannelCompare();
            radioButtonQuickSetA1.Checked = (quickSetChannel == 1);
            radioButtonQuickSetA2.Checked = (quickSetChannel == 2);
            radioButtonQuickSetA3.Checked = (quickSetChannel == 3);

            radioButtonQuickSetB1.Checked = (quickSetChannel == 4);
            radioButtonQuickSetB2.Checked = (quickSetChannel == 5);
            radioButtonQuickSetB3.Checked = (quickSetChannel == 6);

            radioButtonQuickSetC1.Checked = (quickSetChannel == 7);
            radioButtonQuickSetC2.Checked = (quickSetChannel == 8);
            radioButtonQuickSetC3.Checked = (quickSetChannel == 9);


            // Shows the Sonardyne name for the beacon's channel, or an empty box when the table
            // has no entry for it.
            textBoxSonardyneChannelNo.Text = garrolixChannelToSonardyneChannel(beacon.SwitchString);

        }

        private void tabPageBasicSetup_Paint(object sender, PaintEventArgs e)
        {
            
        }

        /// <summary>
        /// Writes the system settings as `key = value` lines that `processSystemConfigFile` reads
        /// back: TATx, Password, ComPort and USBPort. The last line is written without a line
        /// break. Only `UnauthorizedAccessException` is caught, shown and returned as false.
        /// </summary>
        public bool saveSystemConfigurationFile(string fileName)
        {
            bool isOk = false;
            try
            {
                System.IO.StreamWriter configFile = new System.IO.StreamWriter(fileName, false);
                configFile.WriteLine("[1000 Series Beacon Setup File]");
                configFile.WriteLine("Date = {0}", DateTime.Now);
                configFile.WriteLine("Software Revision = {0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

                configFile.WriteLine("TATx = " + TATx);
                configFile.WriteLine("Password = " + password); //save password in any case

                configFile.WriteLine("ComPort=" + currentSerialPort);
                configFile.Write("USBPort=" + USBCommsSelected.ToString());

                configFile.Close();
                isOk = true;
                configFile.Close();
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Cannot save beacon configuration file", "Save System Configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return isOk;
        }

        /// <summary>
        /// Loads the system settings line by line until the end of the file or the first empty
        /// line. A missing file is ignored silently and the current values stay. Any other error
        /// closes the reader and logs an event.
        /// </summary>
        private void processSystemConfigFile(string fileName)
        {
            string[] myStringArray = null;
            char[] delimiterChars = { '=', ',' };
            string system_line = "";
            bool continue_loop = true;
            System.IO.StreamReader file = null;

            try
            {
                file = new System.IO.StreamReader(fileName);
                while (continue_loop)
                {
                    system_line = file.ReadLine();


                    if (system_line == null)
                    {
                        continue_loop = false;
                    }
                    else if (system_line.Length == 0)
                    {
                        continue_loop = false;
                    }
                    else
                    {
                        if (system_line.StartsWith("TATx"))
                        {
                            myStringArray = system_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            // `Int32.Parse` accepts the spaces left around the value by the "TATx
                            // = n" layout.
                            TATx = Int32.Parse(myStringArray[1]);
                        }

                        if (system_line.StartsWith("Password"))
                        {
                            myStringArray = system_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            // Drops the first 11 characters, which is the length of the "Password
                            // = " prefix that `saveSystemConfigurationFile` writes, so the rest of
                            // the line is the password. A shorter line throws and is logged as an
                            // error.
                            password = system_line.Remove(0, 11);

                            // An empty password falls back to the default and leaves
                            // `passwordFound` as it was; any other value sets it to true.
                            if (password == "")
                            {
                                password = DEFAULT_PASSWORD;
                            }
                            else
                            {
                                passwordFound = true;
                            }
                        }

                        if (system_line.StartsWith("ComPort"))
                        {
                            myStringArray = system_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            currentSerialPort = myStringArray[1];

                        }

                        if (system_line.StartsWith("USBPort"))
                        {
                            myStringArray = system_line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                            // `bool.ToString()` writes "True" or "False", so the exact "True"
                            // check reads back what was saved.
                            USBCommsSelected = (myStringArray[1] == "True") ? true : false;
                        }
                    }
                }

                file.Close();
            }
            catch (System.IO.FileNotFoundException){
            }
            catch
            {
                if (file != null)
                {
                    file.Close();
                }
                addEvent("Error processing system config file", EventType.Error, EventCategory.Operational);
            }

            this.Invalidate();
        }

        /// <summary>
        /// On close, saves the system settings, stops the USB watcher if one was created, and logs
        /// the closure. Any exception is swallowed so the form still closes.
        /// </summary>
        private void BeaconConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                saveSystemConfigurationFile(systemConfigFileName);

                if (usbWatcher != null)
                {
                    usbWatcher.Stop();
                }

                writeToLogFile("Application Closed");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks up the beacon's channel string in column 0 of the 16-row table and returns column
        /// 1. If several rows match, the last one wins, and an empty string means no match.
        /// </summary>
        private string garrolixChannelToSonardyneChannel(string garrolixChannel)
        {
            string sonardyneChannel = "";

            for (int i = 0; i < 16; i++)
            {
                if (sonardyneToGARROLIXChannels[i, 0] == garrolixChannel)
                {
                    sonardyneChannel = sonardyneToGARROLIXChannels[i, 1];
                }
            }


            return sonardyneChannel;
        }

        /// <summary>
        /// Builds the "AllChannels" table with eight columns. Each tab-separated line of
        /// ChannelData.dat becomes a row, its fields filling the columns in order. The Group field
        /// (index 3) is collected once each, in first-seen order, to fill the mode list after the "
        /// Select Mode" placeholder. Any exception, such as a missing file, is swallowed.
        /// </summary>
        private void populateChannlModeComboBox()
        {


            try
            {
                thisDataSet.Tables.Add("AllChannels");
                thisDataSet.Tables[0].Columns.Add("SW1");
                thisDataSet.Tables[0].Columns.Add("SW2");
                thisDataSet.Tables[0].Columns.Add("Description");
                thisDataSet.Tables[0].Columns.Add("Group");
                thisDataSet.Tables[0].Columns.Add("COMMENT");
                thisDataSet.Tables[0].Columns.Add("DisplayHEX");
                thisDataSet.Tables[0].Columns.Add("KEY_VALUE");
                thisDataSet.Tables[0].Columns.Add("HEX_VALUE");

                string[] splitString = null;
                System.Collections.ArrayList groupNames = new System.Collections.ArrayList();

                System.IO.StreamReader file = new System.IO.StreamReader("ChannelData.dat");
                string line;

                while ((line = file.ReadLine()) != null)
                {
                    splitString = line.Split('\t');

                    thisDataSet.Tables[0].Rows.Add(splitString);

                    if (!groupNames.Contains(splitString[3]))
                    {
                        groupNames.Add(splitString[3]);
                    }
                }
                file.Close();



                comboBoxChannelMode.Items.Clear();
                comboBoxChannelMode.Items.Add(" Select Mode");
                foreach (string channelMode in groupNames)
                {
                    comboBoxChannelMode.Items.Add(channelMode);
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Checks that the beacon supports the chosen mode, logging an error if not. It then
        /// rebuilds the channel list: just the placeholder for an unsupported mode, or the
        /// placeholder followed by the mode's channels. The Sigma 2 group is disabled first and
        /// re-enabled only through `sigmaControl`, when a Sigma 2 channel is picked.
        /// </summary>
        private void comboBoxChannelMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool beaconOKForThisMode = true;

            groupBoxSigma2.Enabled = false;

            ComboBox comboBox = (ComboBox)sender;

            //First check if beacon supports the selected channel
            if (comboBox.Text == "SONARDYNE")
            {
                // Sonardyne mode is refused only when wideband is unusable (not compatible or not
                // enabled) and tone-burst is not supported either.
                if (!beacon.IsSonardyneWidebandCompatible || !beacon.SonardyneWidebandEnabled)
                {
                    if (!beacon.IsSonardyneToneburstCompatible)
                    {
                        addEvent("Sonardyne mode not supported", EventType.Error, EventCategory.Operational);
                        {
                            beaconOKForThisMode = false;
                        }
                    }
                }
            }
            if (comboBox.Text == "GARROLIX SPREAD SPECTRUM")
            {
                if (!beacon.IsSpreadSpectrumCompatible)
                {
                    addEvent("Spread Spectrum mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "IXBLUE")
            {
                if (!beacon.IxBlueEnabled)
                {
                    addEvent("iXBlue mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "ORE")
            {
                if (!beacon.IsTrackpointCompatible)
                {
                    addEvent("ORE mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "GARROLIX VNAV")
            {
                if (!beacon.isVNAVCompatible)
                {
                    addEvent("VNav mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "TEST")
            {
                if (!beacon.IsTestChannelsCompatible)
                {
                    addEvent("Test mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "GARROLIX SIGMA 2 QUICKSET")
            {
                if (!beacon.IsSigma2QuicksetCompatible)
                {
                    addEvent("Sigma 2 Quickset mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }
            if (comboBox.Text.ToUpper() == "GARROLIX SIGMA 2")
            {
                // The Sigma 2 check applies only once the beacon is ready; before that, the mode
                // is allowed.
                if ((beaconReady) && (!beacon.IsSigma2Compatible))
                {
                    addEvent("Sigma 2 mode not supported", EventType.Error, EventCategory.Operational);
                    {
                        beaconOKForThisMode = false;
                    }
                }
            }


            ArrayList items = new ArrayList();
            items.Add(new ComboBoxItem("NoValue", " Select Channel"));

            if (beaconOKForThisMode)
            {
                DataView source = thisDataSet.Tables["AllChannels"].DefaultView;

                // This filter shares the table's `DefaultView` with `updateFromChannelNo`, so each
                // sets its own `RowFilter` just before reading. Rows are then sorted by
                // `KEY_VALUE`.
                source.RowFilter = "Group = '" + comboBoxChannelMode.SelectedItem?.ToString() + "'";
                source.Sort = "KEY_VALUE ASC";

                // VNav mode ignores the table and lists "ID0001" to "ID7199", each with the value
                // "9F". The chosen ID is read back from the text in
                // `comboBoxChannelNo_SelectedValueChanged`.
                if (comboBox.Text == "GARROLIX VNAV")
                {
                    for (int i = 1; i <= 7199; i++)
                    {
                  
                        items.Add(new ComboBoxItem("9F", "ID" + i.ToString("0000")));
                    }
                }
                else
                {
                    foreach (DataRowView row in source)
                    {
                        StringBuilder description = new StringBuilder();
                        description.Append(row["Description"].ToString());

                        bool addThisChannel = false;
                        if (comboBox.Text == "SONARDYNE")
                        {



                            // In Sonardyne mode, rows whose description contains "Wideband" need
                            // wideband support, and all other rows need tone-burst support.
                            if (row["Description"].ToString().Contains("Wideband"))
                            {
                                if (beacon.IsSonardyneWidebandCompatible)
                                {

                                    addThisChannel = true;


                                }
                            }
                            else//narrowband
                            {
                                if (beacon.IsSonardyneToneburstCompatible)
                                {
                                    addThisChannel = true;
                                }
                            }
                        }
                        else if (comboBox.Text == "APPLIED ACOUSTIC")
                        {
                            // In Applied Acoustic mode, only rows with "PINGER" in the description
                            // depend on pinger support; all other modes list every row.
                            if (row["Description"].ToString().Contains("PINGER"))
                            {
                                if (beacon.isPingerCompatible)
                                {
                                    addThisChannel = true;
                                }
                            }
                            else
                            {
                                addThisChannel = true;
                            }
                        }
                        else
                        {
                            addThisChannel = true;
                        }

                        // The value is SW1 then SW2, each parsed as a decimal number and written
                        // as hex. For example, SW1 "10" and SW2 "3" give "A3"; a value above 15
                        // takes two hex digits.
                        if (addThisChannel) items.Add(new ComboBoxItem(int.Parse((string)row["SW1"]).ToString("X1") + int.Parse((string)row["SW2"]).ToString("X1"), description.ToString()));
                    }

                }
            }

            // Binding a new list replaces the old items. Display text comes from each item's Text
            // and the selected value from its Value.
            comboBoxChannelNo.DataSource = items;
            comboBoxChannelNo.DisplayMember = "Text";
            comboBoxChannelNo.ValueMember = "Value";
        }


        /// <summary>
        /// Acts only when the beacon's channel differs from the last channel value the user picked,
        /// as held in `textBoxComboBoxChannelNo`. It finds the table row whose `HEX_VALUE` is that
        /// channel and selects its mode and channel, skipping controls that have focus.
        /// </summary>
        public void updateFromChannelNo()
        {
            if (beacon.SwitchString != textBoxComboBoxChannelNo.Text)
            {
                DataView source = thisDataSet.Tables["AllChannels"].DefaultView;


                source.RowFilter = "HEX_VALUE = '" + beacon.SwitchString + "'";

                foreach (DataRowView row in source)
                {
                    if (!comboBoxChannelMode.Focused && !comboBoxChannelNo.Focused)
                    {
                        // Setting the mode raises `comboBoxChannelMode_SelectedIndexChanged`,
                        // which rebuilds the channel list. That is why the channel is selected
                        // only after this line.
                        comboBoxChannelMode.SelectedItem = row["Group"].ToString();
                    }

                    if (!comboBoxChannelNo.Focused)
                    {
                        if (comboBoxChannelMode.Text == "GARROLIX VNAV")
                        {
                            // VNav channels all share one value, so the entry is picked by its
                            // "ID" text built from the beacon's VNav ID.
                            comboBoxChannelNo.Text = "ID" + beacon.VNavID.ToString("0000");
                        }
                        else
                        {
                            comboBoxChannelNo.SelectedValue = row["HEX_VALUE"].ToString();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Index 0 is the " Select Channel" placeholder and sends nothing. Any exception, such as a
        /// null value, is swallowed.
        /// </summary>
        private void comboBoxChannelNo_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            try
            {
                if (comboBox.SelectedIndex != 0)
                {
                    // Records the chosen value. `updateFromChannelNo` compares against it, so this
                    // choice is not overridden while the beacon reports the same channel.
                    textBoxComboBoxChannelNo.Text = comboBox.SelectedValue.ToString();

                    // Slashes are removed before comparing and sending. CH is sent only when the
                    // channel actually differs.
                    if (comboBox.SelectedValue.ToString().Replace("/", "") != beacon.SwitchString)
                    {
                        doCommandCH(comboBox.SelectedValue.ToString().Replace("/", ""), true);
                    }

                    if (comboBoxChannelMode.Text == "GARROLIX VNAV")
                    {
                        string comboBoxChannelNoText = comboBoxChannelNo.Text;

                        // Takes the last four characters of the entry text as the ID, so "ID0042"
                        // gives 42. The text box then shows "42" without padding, and VBC is sent
                        // only when the ID differs from the beacon's.
                        int VNavID = Int32.Parse(comboBoxChannelNoText.Substring(comboBoxChannelNoText.Length - 4, 4));

                        textBoxVnavID.Text = VNavID.ToString();

                        if (beacon.VNavID != VNavID)
                        {
                            doCommandVBC(textBoxVnavID.Text, true);

                        }

                    }

                    if (comboBoxChannelMode.Text == "GARROLIX SIGMA 2")
                    {
                        sigmaControl();
                    }

                }

            }
            catch
            {


            }
        }


        /// <summary>
        /// Splits `SigmaCode` by position: character 0 goes to WU, characters 1–2 to Int and 3–4 to
        /// Reply. For example, "12345" gives "1", "23" and "45". A code shorter than five
        /// characters makes `Substring` throw.
        /// </summary>
        private void getSigmaValues()
        {
            updateComboBoxWU(beacon.SigmaCode.Substring(0, 1));
            updateComboBoxInt(beacon.SigmaCode.Substring(1, 2));
            updateComboBoxReply(beacon.SigmaCode.Substring(3, 2));
        }


        /// <summary>
        /// The delegate type lets the combo box updaters re-run themselves on the UI thread.
        /// </summary>
        delegate void  DelegateComboBoxText(string text);

        /// <summary>
        /// When called from another thread, it re-invokes itself through the control's `Invoke`,
        /// which waits for the UI thread to run it. On the UI thread, it sets the text directly.
        /// The two methods below follow the same pattern.
        /// </summary>
        private void updateComboBoxWU(string text)
        {

            if (this.comboBoxWU.InvokeRequired)
            {
                DelegateComboBoxText f1 = new DelegateComboBoxText(updateComboBoxWU);
                comboBoxWU.Invoke(f1, new object[] { text });
            }
            else
            {
                comboBoxWU.Text = text;
            }
        }

        private void updateComboBoxInt(string text)
        {
            if (this.comboBoxInt.InvokeRequired)
            {
              DelegateComboBoxText f1 = new DelegateComboBoxText(updateComboBoxInt);
                comboBoxInt.Invoke(f1, new object[] { text });
            }
            else
            {
                comboBoxInt.Text = text;
            }
        }

        private void updateComboBoxReply(string text)
        {
            if (this.comboBoxReply.InvokeRequired)
            {
                DelegateComboBoxText f1 = new DelegateComboBoxText(updateComboBoxReply);
                comboBoxReply.Invoke(f1, new object[] { text });
            }
            else
            {
                comboBoxReply.Text = text;
            }
        }

        /// <summary>
        /// Acts only for Sigma 2 compatible beacons. It enables the group, forces Int to "0" and
        /// disables it when the beacon does not allow Int, and then loads the three values from
        /// `SigmaCode`.
        /// </summary>
        private void sigmaControl()
        {
            if (beacon.IsSigma2Compatible)
            {
                groupBoxSigma2.Enabled = true;

                if (!beacon.IsSigma2AllowInt)
                {
                    comboBoxInt.Text = "0";
                    comboBoxInt.Enabled = false;
                }
                else
                {
                    comboBoxInt.Enabled = true;
                }

                getSigmaValues();

            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox myAboutBox = new AboutBox(this);
            myAboutBox.ShowDialog();
        }

        /// <summary>
        /// Removes trailing newline characters and turns the inner ones into spaces, so each event
        /// fits one list line. For example, "Port\r\nopen\n" becomes "Port  open", with two spaces.
        /// The event is stored with the current time, the list is capped at `eventItemsMax`
        /// entries, and the text is shown. Any exception is ignored.
        /// </summary>
        public void addEvent(string description, EventType eventType, EventCategory category)
        {
            char[] newLines = { '\n', '\r' };

            try
            {
                string newDescription = description.TrimEnd(newLines);
                newDescription = newDescription.Replace('\n', ' ');
                newDescription = newDescription.Replace('\r', ' ');

                EventItem newEvent = new EventItem(DateTime.Now, newDescription, (int)eventType);
                events.Add(newEvent);

                // Keeps the stored list at most eventItemsMax entries long, dropping the oldest.
                if (events.Count > eventItemsMax)
                {
                    events.RemoveAt(0);
                }

                addListItem(newDescription, eventType);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Clears the event list view. From another thread it re-invokes itself through the form;
        /// on the UI thread it clears the list and repaints the form and its children.
        /// </summary>
        private void clearList()
        {
            if (this.listView1.InvokeRequired)
            {

                clearListCallback d = new clearListCallback(clearList);
                this.Invoke(d);
            }
            else
            {
                listView1.Items.Clear();
                this.Invalidate(true);
            }
        }
    }


}
