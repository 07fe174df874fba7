/*
 * Checks that the channel controls of the main window become commands on a connected beacon. Each
 * test starts the window with its own StandIn through Ui.WithBeacon and connects. It then picks
 * combo-box items as a user would. Finally it waits for the value the StandIn records in its state
 * file, for an entry in the event list, or for a text box to show the value read back.
 */
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class ChannelTests
    {
        [Fact]
        public void ChoosingAModeAndAChannelSendsCH()
        {
            Ui.WithBeacon("--model 1100D --channel 01", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Ui.Pick(form, "comboBoxChannelMode", "ORE");
                Ui.Pick(form, "comboBoxChannelNo", "ORE Channel 2");
                // Holds polls the StandIn's state file while pumping messages, so it passes once
                // the queued CH command has reached the beacon; the text box check below waits
                // separately for the read-back.
                Assert.True(beacon.Holds("CH", "71"));
                Assert.True(Ui.HasEvent(form, "Channel Applied"));
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxChannelNo") == "71"));
            });
        }

        [Fact]
        public void AModeTheBeaconCantDoGivesItsError()
        {
            Ui.WithBeacon("--model 1100D", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Ui.Pick(form, "comboBoxChannelMode", "GARROLIX VNAV");
                Assert.True(Ui.HasEvent(form, "VNav mode not supported"));
                // The 1100D refuses VNav mode, so the channel list is left with exactly one item.
                Assert.Single(Ui.Get<System.Windows.Forms.ComboBox>(form, "comboBoxChannelNo").Items);
            });
        }

        [Fact]
        public void AVNavIDSendsVBC()
        {
            Ui.WithBeacon("--model 1210 --firmware 1.12 --channel 01", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Ui.Pick(form, "comboBoxChannelMode", "GARROLIX VNAV");
                Ui.Pick(form, "comboBoxChannelNo", "ID0042");
                Assert.True(beacon.Holds("CH", "9F"));
                // With the ID ID0042, the digits 42 go out as VBC and come back as
                // form.beacon.VNavID 42.
                Assert.True(beacon.Holds("VBC", "42"));
                Assert.True(Ui.Until(() => form.beacon.VNavID == 42));
            });
        }

        [Fact]
        public void Sigma2WakeUpIntervalAndReplySendCHAndSC()
        {
            Ui.WithBeacon("--model 1100D --channel 01 --sigma-code 31205", (form, beacon) =>
            {
                Ui.Connect(form, beacon);
                Ui.Pick(form, "comboBoxChannelMode", "GARROLIX SIGMA 2");
                Ui.Pick(form, "comboBoxChannelNo", "Sigma 2");
                Assert.True(beacon.Holds("CH", "BE"));
                Assert.True(Ui.Until(() => Ui.Get<System.Windows.Forms.GroupBox>(form, "groupBoxSigma2").Enabled));
                Ui.Pick(form, "comboBoxWU", "4");
                // SC carries the whole Sigma code. Starting from 31205, wake-up 4 replaces the
                // first digit (41205). Interval 07 and reply 09 then replace the next two pairs,
                // giving 40709.
                Assert.True(beacon.Holds("SC", "41205"));
                Ui.Pick(form, "comboBoxInt", "07");
                Ui.Pick(form, "comboBoxReply", "09");
                Assert.True(beacon.Holds("SC", "40709"));
                // Changing the Sigma 2 settings must leave the channel at BE.
                Assert.Equal("BE", beacon.State()["CH"]);
            });
        }
    }
}
