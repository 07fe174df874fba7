/*
 * Checks connecting to a beacon and losing it. The first test reads model, serial and firmware
 * through the port chosen in the menu. It then disposes the StandIn, which removes its port, and
 * expects the form to log a disconnect and clear what it read. The second test starts a beacon
 * that reports itself not ready.
 */
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectReadsTheBeaconAndALostBeaconIsCleared()
        {
            // The form is started by hand instead of with WithBeacon, because the checks after the
            // using block need the form to outlive the StandIn.
            var form = Ui.Start();
            try
            {
                using (var beacon = new StandIn("--model 1100D --serial 24680 --firmware 4.06"))
                {
                    Ui.Connect(form, beacon);
                    Assert.Equal("1100D", form.beacon.ModelNo);
                    Assert.Equal("24680", form.beacon.SerialNo);
                    Assert.Equal(4.06, form.beacon.FirmwareMCURevision);
                    Assert.True(Ui.Until(() => Ui.Text(form, "textBoxModelNo") == "1100D" && Ui.Text(form, "textBoxSerialNo") == "24680"
                                               && Ui.Text(form, "textBoxFirmwareRevision") == "4.06"));
                    Assert.True(Ui.HasEvent(form, "Beacon Connected on " + beacon.Port));
                }
                // Dispose pumps messages for up to 10 s while the port device goes away, so the
                // form has had time to notice the lost port.
                Assert.True(Ui.HasEvent(form, "Beacon Disconnected"));
                Assert.False(form.beaconConnected);
                Assert.Null(form.beacon.ModelNo);
                Assert.True(Ui.Until(() => Ui.Text(form, "textBoxModelNo") == "" && Ui.Text(form, "textBoxFirmwareRevision") == ""));
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        [Fact]
        public void NotReadyBeaconWaitsThenConnects()
        {
            Ui.WithBeacon("--model 1100D --not-ready 4", (form, beacon) =>
            {
                Ui.ChoosePort(form, beacon.Port);
                Assert.True(Ui.HasEvent(form, "Beacon Not Ready....Please Wait"));
                // Right after the not-ready event the beacon is not yet marked ready. Connect then
                // picks the port again and waits for beaconReady and an empty queue.
                Assert.False(form.beaconReady);
                Ui.Connect(form, beacon);
                Assert.False(form.beacon.NotReady);
                Assert.Equal("1100D", form.beacon.ModelNo);
            });
        }
    }
}
