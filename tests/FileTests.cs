/*
 * Checks saving and opening beacon configuration files, files dropped on the window, and files
 * picked for Sonardyne add-on codes. Each test writes its files into a new temp folder. It drives
 * the form through file dialogs or by calling its drag handlers, then compares the StandIn's
 * recorded state and the event list. A refused file must leave the beacon as it was, which the
 * tests check after a 2 s pause.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class FileTests
    {
        /// <summary>
        /// A new folder per call keeps files from earlier runs out of the way, so each of the three
        /// paths in one test gets its own folder.
        /// </summary>
        static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "beacon-files-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SaveAsThenOpenAppliesTheSetupToAnotherBeacon()
        {
            // The form is started by hand because it must outlive two StandIns in turn.
            string file = Path.Combine(Folder(), "harbour.bcf");
            var form = Ui.Start();
            try
            {
                using (var first = new StandIn("--model 1100D --channel 05"))
                {
                    Ui.Connect(form, first);
                    // Newlines in the description are saved as <CR>, so "Harbour wall\nNorth" is
                    // written as Harbour wall<CR>North, and opening the file must restore the
                    // newline.
                    Ui.Get<RichTextBox>(form, "richTextBox1").Text = "Harbour wall\nNorth";
                    Ui.Modal(() => Ui.Get<ToolStripButton>(form, "toolStripButtonSaveAsBeaconConfigFile").PerformClick(), Ui.FileDialog(file));
                }
                string saved = File.ReadAllText(file);
                Assert.Contains("ChannelNo=05", saved);
                Assert.Contains("Description=Harbour wall<CR>North", saved);
                Assert.True(Ui.HasEvent(form, "Beacon Disconnected"));
                Ui.Call(form, "updateComPortMenu");

                using (var second = new StandIn("--model 1100D --channel 01"))
                {
                    Ui.Connect(form, second);
                    Ui.Modal(() => Ui.Get<ToolStripButton>(form, "toolStripButtonOpenBeaconConfigFile").PerformClick(), Ui.FileDialog(file));
                    // The event names the file without its extension: harbour for harbour.bcf.
                    Assert.True(Ui.HasEvent(form, "Beacon Config File Applied - harbour"));
                    Assert.True(second.Holds("CH", "05"));
                    Assert.True(Ui.Until(() => Ui.Text(form, "richTextBox1") == "Harbour wall\nNorth"));
                }
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        static DragEventArgs Drop(BeaconConfig form, string file)
        {
            // The path travels as a FileDrop list. OnDragOver runs before OnDragDrop, as on a real
            // drop, and the args are returned so a test can read the effect set on them.
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Call(form, "OnDragOver", drop);
            Ui.Call(form, "OnDragDrop", drop);
            return drop;
        }

        [Fact]
        public void ADroppedSpreadSpectrumSetupIsRefusedWithoutSpreadSpectrum()
        {
            string file = Path.Combine(Folder(), "spread.bcf");
            // This 1210 reports no spread-spectrum support, so a file naming channel E5 must
            // produce both refusal events and leave CH at 01.
            File.WriteAllText(file, "[1000 Series Beacon Configuration File]\n[Beacon Configuration]\nDescription=Spread\nChannelNo=E5\n");
            Ui.WithBeacon("--model 1210 --firmware 1.12 --channel 01", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Assert.Equal(DragDropEffects.Copy, Drop(form, file).Effect);
                Assert.True(Ui.HasEvent(form, "No Spread Spectrum Support on connected Beacon"));
                Assert.True(Ui.HasEvent(form, "spread - Invalid Configuration for Currently Connected Beacon"));
                // Until with a condition that never holds is a 2 s pause that pumps messages,
                // giving any command still queued time to reach the StandIn before CH is checked.
                Ui.Until(() => false, 2);
                Assert.Equal("01", beacon.State()["CH"]);
            });
        }

        [Fact]
        public void ADroppedSetupSendsItsTATMultipleInHexOneWithAnEmptyDescriptionIsAppliedAndOneWithAnUnreadableValueIsRefused()
        {
            string good = Path.Combine(Folder(), "quay.bcf"), bad = Path.Combine(Folder(), "bad.bcf"), blank = Path.Combine(Folder(), "blank.bcf");
            // SonardyneTATMultiple 12 must be sent as MT in hex, which is C.
            File.WriteAllText(good, "[Beacon Configuration]\nDescription=Quay\nChannelNo=05\nSonardyneTATMultiple=12\n");
            // fast is not a number, so the whole file is refused and CH stays at the 05 set by the
            // good file.
            File.WriteAllText(bad, "[Beacon Configuration]\nDescription=Bad\nChannelNo=07\nIxBlueTAT=fast\n");
            // An empty Description is no reason to refuse the file, so channel 09 is applied.
            File.WriteAllText(blank, "[Beacon Configuration]\nDescription=\nChannelNo=09\n");
            Ui.WithBeacon("--model 1100D --firmware 4.06 --wideband --channel 01", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Drop(form, good);
                Assert.True(Ui.HasEvent(form, "Beacon Config File Applied - quay"));
                Assert.True(beacon.Holds("CH", "05"));
                Assert.Equal("C", beacon.State()["MT"]);

                Drop(form, bad);
                Assert.True(Ui.HasEvent(form, "bad - Invalid Configuration for Currently Connected Beacon"));
                Ui.Until(() => false, 2);
                Assert.Equal("05", beacon.State()["CH"]);

                Drop(form, blank);
                Assert.True(Ui.HasEvent(form, "Beacon Config File Applied - blank"));
                Assert.True(beacon.Holds("CH", "09"));
            });
        }

        [Fact]
        public void SonardyneAddOnCodesAreRefusedByTheBeaconAndAnotherSerialsFileByTheProgram()
        {
            string other = Path.Combine(Folder(), "other.baf");
            // The first line, 99999, differs from the beacon's serial 24680. The program rejects
            // the file for each of the three menu items with an Invalid File message box, and WE
            // stays 0.
            File.WriteAllLines(other, new[] { "99999", "1", "11", "12", "13", "14", "15", "16", "17", "18" });
            Ui.WithBeacon("--model 1100D --serial 24680 --firmware 4.06", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                foreach (string item in new[] { "enableToolStripMenuItem4", "disableToolStripMenuItem4", "enableToolStripMenuItem1" })
                {
                    string caption = null;
                    // Each click answers the file dialog with the path first, then the message
                    // box, keeping the message box's caption.
                    Ui.Modal(() => Ui.Get<ToolStripMenuItem>(form, item).PerformClick(), Ui.FileDialog(other), Ui.MessageBox(c => caption = c));
                    Assert.Equal("Invalid File", caption);
                }
                Assert.Equal("0", beacon.State()["WE"]);

                // Behind the file check, as a valid add-on would reach it: the beacon judges the codes
                Ui.Call(form, "doCommandSendSonardyne", (object)File.ReadAllLines(other));
                string[] failed = new[] { "WE", "W1", "W2", "W3", "W4", "W5", "W6", "W7", "W8" }.Select(p => "Command Failed - Sonardyne " + p).ToArray();
                // Reversed, the Command Failed entries must read WE and then W1 to W8, so the list
                // holds them newest first.
                Assert.True(Ui.Until(() => Ui.Events(form).Where(e => e.StartsWith("Command Failed")).Reverse().SequenceEqual(failed)));
                Assert.Contains("Invalid Command - Sonardyne W8", Ui.Events(form));
                Assert.DoesNotContain("Sonardyne Enable Completed", Ui.Events(form));
                Assert.Equal("0", beacon.State()["WE"]);
                Assert.False(beacon.State().ContainsKey("W1"));
                Assert.False(form.beacon.SonardyneWidebandEnabled);

                // Clear Events must leave the event list empty.
                Ui.Get<Button>(form, "buttonClearEvents").PerformClick();
                Assert.Empty(Ui.Events(form));
            });
        }
    }
}
