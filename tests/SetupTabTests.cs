/*
 * Drives the setup controls of a connected BeaconConfig against a beacon started from an option
 * string. After each control change the test checks two things: the value the beacon now holds and
 * the form fields refreshed from it. The tab tests first wait for their tab to be added to the tab
 * control, because it appears only after connecting. Between changes they wait for the form to go
 * idle, so one command finishes before the next starts.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class SetupTabTests
    {
        [Fact]
        public void DepthTelemetryTurnsOnAndOff()
        {
            Ui.WithBeacon("--model 1100D", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                var button = Ui.Get<Button>(form, "buttonSendDTCommand");
                // The click must come only once the button is enabled and reads Turn On, so that
                // it sends DT 1.
                Assert.True(Ui.Until(() => button.Enabled && button.Text == "Turn On"));
                button.PerformClick();
                Assert.True(beacon.Holds("DT", "1"));
                // The status text and caption follow the beacon's new state, with On paired with
                // the Turn Off caption.
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxDepthTelmetryStatus") == "On" && button.Text == "Turn Off"));
                button.PerformClick();
                Assert.True(beacon.Holds("DT", "0"));
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxDepthTelmetryStatus") == "Off"));
            });
        }

        [Fact]
        public void SonardyneTabSetsACATATMultipleAndQuickSet()
        {
            // The starting channel CA shows on the tab as MF9; channel CB after the quick set
            // shows as MF10.
            Ui.WithBeacon("--model 1100D --firmware 4.06 --wideband --aca 4701 --tat-multiple 4 --channel CA", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                var tabs = Ui.Get<TabControl>(form, "tabPageSetup");
                Assert.True(Ui.Until(() => tabs.TabPages.Contains(Ui.Get<TabPage>(form, "tabPageSonardyneSetup"))));
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageSonardyneSetup");
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxSonardyneChannelNo") == "MF9"));

                // Only the high part of the ACA changes: starting from 4701, choosing 12 sends
                // 1201 and keeps the low 01.
                Ui.Pick(form, "comboBoxSonardyneACAHigh", "12");
                Assert.True(beacon.Holds("MS", "1201"));
                Assert.True(Ui.Until(() => Ui.Idle(form)));

                // The TAT multiple list shows 375 for the value sent as 6; the beacon started at
                // 4.
                Ui.Pick(form, "comboBoxSonardyneTATMultiple", "375");
                Assert.True(beacon.Holds("MT", "6"));
                Assert.True(Ui.Until(() => Ui.Idle(form)));

                // Quick set B2 sends a new serial number and channel in one click but leaves the
                // TAT multiple at the 6 set above, which is checked in the beacon's state.
                Ui.Get<RadioButton>(form, "radioButtonQuickSetB2").PerformClick();
                Assert.True(beacon.Holds("MS", "4603"));
                Assert.True(beacon.Holds("CH", "CB"));
                Assert.Equal("6", beacon.State()["MT"]);
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxSonardyneChannelNo") == "MF10"));
            });
        }

        [Fact]
        public void IxBlueTabSetsReplyCodeAndTurnaround()
        {
            Ui.WithBeacon("--model 1100D --firmware 4.06 --ixblue", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                var tabs = Ui.Get<TabControl>(form, "tabPageSetup");
                Assert.True(Ui.Until(() => tabs.TabPages.Contains(Ui.Get<TabPage>(form, "tabPageIxBlueSetup"))));
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageIxBlueSetup");

                // The reply code and turnaround go to the beacon in hex: 22 is sent as 16 and 100
                // as 64.
                Ui.Pick(form, "comboBoxIxBlueReplyCode", "22");
                Assert.True(beacon.Holds("IBC", "16"));
                Assert.True(Ui.Until(() => Ui.Idle(form)));
                Ui.Pick(form, "comboBoxIxBlueTAT", "100");
                Assert.True(beacon.Holds("IBT", "64"));
                // The form's beacon holds the decimal values once the replies are read back.
                Assert.True(Ui.Until(() => form.beacon.IxBlueReplyCode == 22 && form.beacon.IxBlueTAT == 100));
            });
        }

        [Fact]
        public void BatteryTabShowsReadingsAndOverCurrentStopsCharging()
        {
            // The battery values include an over-current, which the form handles while opening the
            // port: it logs the error, switches charging off and reports a charge error.
            Ui.WithBeacon("--model 1210 --firmware 1.12 --battery 12500,1500,32315,80,1", (form, beacon) =>
            {
                Ui.ChoosePort(form, beacon.Port);
                Assert.True(Ui.HasEvent(form, "Over Current Error - Switch off charging"));
                Assert.True(beacon.Holds("CHARGING", "False"));
                Assert.True(Ui.HasEvent(form, "Battery Charge Error Condition"));

                var tabs = Ui.Get<TabControl>(form, "tabPageSetup");
                Assert.True(Ui.Until(() => tabs.TabPages.Contains(Ui.Get<TabPage>(form, "tabPageBatteryCharge"))));
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tabPageBatteryCharge");
                var current = Ui.Get<TextBox>(form, "textBoxBatteryChargeCurrent");
                // With charging off, the current reads 0mA in green and the voltage is also green,
                // while the temperature and the Error charge mode are shown in tomato.
                Assert.True(Ui.Until(() => current.Text == "0mA" && current.BackColor == Color.GreenYellow));
                Assert.Equal("12.5V", Ui.Text(form, "textBoxBatteryVoltageChargeTab"));
                Assert.Equal(Color.GreenYellow, Ui.Get<TextBox>(form, "textBoxBatteryVoltageChargeTab").BackColor);
                Assert.Equal("50.00°C", Ui.Text(form, "textBoxBatteryTemperature"));
                Assert.Equal(Color.Tomato, Ui.Get<TextBox>(form, "textBoxBatteryTemperature").BackColor);
                Assert.Equal("Error", Ui.Text(form, "textBoxBatteryChargeMode"));
                Assert.Equal(Color.Tomato, Ui.Get<TextBox>(form, "textBoxBatteryChargeMode").BackColor);
            });
        }
    }
}
