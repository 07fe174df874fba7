/*
 * Starts the main window and checks what it loads at startup, once with ChannelData.dat beside the
 * test binaries and once with it moved away. With the file present, the test checks the mode list,
 * the COM port menu, the list view icons and the Disconnected status. Without the file, the mode
 * list is empty and the window still fills its text box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowLoadsChannelModesPortsAndIcons()
        {
            var form = Ui.Start();
            try
            {
                var modes = Ui.Get<ComboBox>(form, "comboBoxChannelMode").Items.Cast<string>().ToList();
                // The placeholder entry, leading space included, must stay first.
                Assert.Equal(" Select Mode", modes[0]);
                Assert.Contains("SONARDYNE", modes);
                Assert.Contains("GARROLIX SIGMA 2", modes);

                var ports = Ui.Get<ToolStripMenuItem>(form, "MenuItemComPort").DropDownItems.Cast<ToolStripItem>().Select(i => i.Name);
                var serialPort = Ui.Get<object>(form, "beaconSerialPort").GetType();
                // The port menu must list exactly the names from the serial port type's static
                // GetPortNames, reached through the field's runtime type; both sides are sorted so
                // order does not matter.
                Assert.Equal(((string[])serialPort.GetMethod("GetPortNames").Invoke(null, null)).OrderBy(p => p), ports.OrderBy(p => p));

                Assert.Equal(4, Ui.Get<ListView>(form, "listView1").SmallImageList.Images.Count);
                Assert.True(Ui.Until(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelBeaconConnected").Text == "Disconnected"));
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        [Fact]
        public void WithoutChannelDataTheWindowStillPaints()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChannelData.dat");
            // The file is renamed rather than deleted, so the finally block can put it back for
            // later tests even when an assertion fails.
            File.Move(data, data + ".away");
            try
            {
                var form = Ui.Start();
                try
                {
                    Assert.Empty(Ui.Get<ComboBox>(form, "comboBoxChannelMode").Items);
                    Assert.True(Ui.Until(() => Ui.Text(form, "richTextBox1") == "None", 20));
                }
                finally
                {
                    Ui.Stop(form);
                }
            }
            finally
            {
                File.Move(data + ".away", data);
            }
        }
    }
}
