/*
 * Covers features that reach outside the form: launching the beacon programmer, reacting to a USB
 * serial device arriving, logging traffic to LogFile.txt, and round-tripping a Beacon through
 * ToString and fromString. The first two tests replace what the form reads from the machine, an
 * environment variable or the USB watcher's event. Both then check that the form ends up connected
 * to the beacon.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class ToolTests
    {
        [Fact]
        public void BeaconProgrammerRunsOnThePortAndTheBeaconReconnects()
        {
            // ProgramFiles(x86) is pointed at a directory under the repository, so the menu item
            // runs the programmer found beneath it, which writes the port it was given into its
            // log; the log is deleted first so an old one cannot satisfy the check.
            string programFiles = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/BeaconProgrammer/bin"));
            string log = Path.Combine(programFiles, "Contoso Marine", "Beacon Programmer", "BeaconProgrammer.log");
            File.Delete(log);
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", programFiles);
            try
            {
                Ui.WithBeacon("--model 1100D", (form, beacon) =>
                {
                    Ui.Connect(form, beacon);
                    var programmer = Ui.Get<ToolStripMenuItem>(form, "MenuItemBeaconProgrammer");
                    Assert.True(Ui.Until(() => programmer.Enabled));
                    programmer.PerformClick();
                    Assert.Equal("Beacon Programmer: port " + beacon.Port, File.ReadAllText(log).Trim());
                    Assert.True(Ui.HasEvent(form, "Beacon Programmer Finished"));
                    Assert.True(Ui.HasEvent(form, "Beacon Connected on " + beacon.Port));
                    // After the programmer finishes, the form reopens the port and reads the model
                    // again.
                    Assert.True(Ui.Until(() => form.beaconConnected && form.beacon.ModelNo == "1100D"));
                });
            }
            finally
            {
                // Cleared in finally so the redirect does not carry over to other tests in the
                // process.
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", null);
            }
        }

        /// <summary>
        /// Builds an arrival event whose TargetInstance is a device with Description, DeviceID and
        /// Caption, then hands it to the form's usbWatcher.
        /// </summary>
        static void Arrive(BeaconConfig form, string deviceID)
        {
            var device = new ManagementBaseObject();
            device.Properties["Description"].Value = "USB Serial Port";
            device.Properties["DeviceID"].Value = deviceID;
            device.Properties["Caption"].Value = "USB Serial Port";
            var arrival = new ManagementBaseObject();
            arrival.Properties["TargetInstance"].Value = device;
            Ui.Get<ManagementEventWatcher>(form, "usbWatcher").Deliver(arrival);
        }

        [Fact]
        public void UsbInsertionMovesToTheNewPortOnlyForTheBeaconsVendor()
        {
            Ui.WithBeacon("--model 1100D", (form, beacon) =>
            {
                string before = form.currentSerialPort;
                // This device ID has a vendor the form does not act on, so USBInserted stays false
                // and the port is unchanged.
                Arrive(form, "USB\\VID_1234&PID_5678\\1");
                // The condition never holds, so the result is ignored; the call only lets time
                // pass before the checks below.
                Ui.Until(() => false, 2);
                Assert.False(BeaconConfig.USBInserted);
                Assert.Equal(before, form.currentSerialPort);

                // A matching vendor makes the form switch to the beacon's port and connect,
                // selecting USB comms, clearing USBInserted once handled and keeping the old port
                // in ComPortInfo.previousPortName.
                Arrive(form, "FTDIBUS\\VID_0403+PID_6001+A1B2C3\\0000");
                Assert.True(Ui.Until(() => form.currentSerialPort == beacon.Port && form.beaconConnected));
                Assert.True(form.USBCommsSelected);
                Assert.False(BeaconConfig.USBInserted);
                Assert.Equal(before, ComPortInfo.previousPortName);
                Assert.True(Ui.HasEvent(form, "Beacon Connected on " + beacon.Port));
            });
        }

        [Fact]
        public void LogToFileWritesTrafficAndCloseOnlyWhenChecked()
        {
            // Runs once without logging and once with it; the file is deleted before each run so
            // its presence shows what that run did.
            foreach (bool logging in new[] { false, true })
            {
                File.Delete("LogFile.txt");
                var form = Ui.Start();
                try
                {
                    if (logging)
                        Ui.Get<ToolStripMenuItem>(form, "logToolStripMenuItem").PerformClick();
                    using (var beacon = new StandIn("--model 1100D"))
                        Ui.Connect(form, beacon);
                }
                finally
                {
                    Ui.Stop(form);
                }
                // The file exists only when the log menu item was clicked before connecting.
                Assert.Equal(logging, File.Exists("LogFile.txt"));
                if (logging)
                {
                    string text = File.ReadAllText("LogFile.txt");
                    // The program writes a command, then logs it, and drops a line that meets
                    // the reply's line at the file; so any line each way will do.
                    Assert.Contains(" -> $BN,", text);
                    Assert.Contains(" <- $BN,0010,", text);
                    // Stopping the form writes the closing line, which ends in a carriage return.
                    Assert.Contains(" - Application Closed\r", text);
                }
            }
        }

        [Fact]
        public void FromStringReadsBackWhatToStringWrites()
        {
            // The description holds a literal <CR> to check that it survives the round trip.
            var beacon = new Beacon(null)
            {
                Description = "Harbour<CR>wall", SwitchString = "CA", DepthTelemetryOn = true, SonarydyneSerialNo = "4603",
                SonardyneTATMultiple = 6, IxBlueReplyCode = 22, IxBlueTAT = 100, VNavID = 42, SigmaCode = "40709"
            };
            var copy = new Beacon(null);
            copy.fromString(beacon.ToString());
            Assert.Equal(beacon.ToString(), copy.ToString());
            // The switch string CA reads back as channel number 0xCA, so fromString parses it as
            // hex.
            Assert.Equal(0xCA, copy.ChannelNo);
        }
    }
}
