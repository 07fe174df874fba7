/*
 * Checks what engineering mode unlocks on a connected 1210: editing the model and serial numbers,
 * the factory-mode button, and the menu items that send IBE. Engineering mode is switched on
 * through the dialog directly. Each edit or click is then followed by a wait for the value the
 * StandIn records.
 */
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class EngineeringTests
    {
        [Fact]
        public void EngineeringModeEditsModelAndSerialSetsFactoryModeAndIxBlue()
        {
            Ui.WithBeacon("--model 1210 --serial 12345 --firmware 1.12", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                // Behind the password, as the engineering dialog opens once it is given
                Ui.Modal(() => new EngineeringDialog(form).ShowDialog(form), dialog =>
                {
                    ((CheckBox)Ui.Find(dialog, "checkBoxEngineeringMode")).Checked = true;
                    ((Button)Ui.Find(dialog, "buttonOK")).PerformClick();
                    return true;
                });
                Assert.True(Ui.Until(() => Ui.Text(form, "toolStripStatusLabelMode") == "ENGINEERING"));

                var model = Ui.Get<TextBox>(form, "textBoxModelNo");
                var serial = Ui.Get<TextBox>(form, "textBoxSerialNo");
                // The model box has to become writable first. Each edit then moves the focus to
                // the other box before waiting on the StandIn, so the value is checked after its
                // box has been left.
                Assert.True(Ui.Until(() => !model.ReadOnly && model.Focus()));
                model.Text = "1211";
                Assert.True(Ui.Until(() => serial.Focus()));
                Assert.True(beacon.Holds("MN", "1211"));
                serial.Text = "54321";
                Assert.True(Ui.Until(() => model.Focus()));
                Assert.True(beacon.Holds("SN", "54321"));
                Assert.True(Ui.HasEvent(form, "Serial Number Applied"));

                // tabPageSetup is read as the TabControl. The factory button is waited on only
                // after the battery-charge page has been selected.
                var tabs = Ui.Get<TabControl>(form, "tabPageSetup");
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageBatteryCharge");
                var factory = Ui.Get<Button>(form, "buttonFactoryModeEnable");
                Assert.True(Ui.Until(() => factory.Visible));
                factory.PerformClick();
                Assert.True(beacon.Holds("FACTORY", "True"));
                Assert.True(Ui.Until(() => Ui.Text(form, "toolStripStatusLabelFactoryMode") == "Factory Mode"));

                var enable = Ui.Get<ToolStripMenuItem>(form, "enableToolStripMenuItem3");
                // The enable item may still be greyed out, so the test waits for it before
                // clicking. The disable item is then clicked right away, and the test waits for
                // IBE 0.
                Assert.True(Ui.Until(() => enable.Enabled));
                enable.PerformClick();
                Assert.True(beacon.Holds("IBE", "1"));
                Ui.Get<ToolStripMenuItem>(form, "disableToolStripMenuItem3").PerformClick();
                Assert.True(beacon.Holds("IBE", "0"));
            });
        }
    }
}
