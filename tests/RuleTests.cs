/*
 * Checks the model and firmware rules on Beacon, the CRC helpers on BeaconConfig, and how
 * BeaconConfig.processCommandResponse treats replies with a bad CRC, a bypassed CRC, no CRC, or an
 * invalid-command status. The rule tests build a Beacon from a model string and a firmware
 * revision alone. The reply test calls processCommandResponse by name on a form that is created
 * but never shown, then checks the event log and the form's beacon.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Sets only the two inputs the theories vary, so every other Beacon field keeps its
        /// default.
        /// </summary>
        static Beacon Beacon(string model, double firmware)
        {
            return new Beacon(null) { ModelNo = model, FirmwareMCURevision = firmware };
        }

        [Theory]
        [InlineData("1100D", 1.07, true)]
        [InlineData("1100D", 1.069, false)]
        [InlineData("1100D", 1.21, false)]
        [InlineData("1100D", 3.99, false)]
        [InlineData("1100D", 4.0, true)]
        [InlineData("1210", 4.0, false)]
        [InlineData("1100D", -1, false)]
        public void SonardyneWidebandByFirmwareAndModel(string model, double firmware, bool compatible)
        {
            Assert.Equal(compatible, Beacon(model, firmware).IsSonardyneWidebandCompatible);
        }

        [Theory]
        [InlineData("1100", 1.0, true)]
        [InlineData("1210A", 1.12, true)]
        [InlineData("1210A", 1.11, false)]
        [InlineData("1310A", 1.16, true)]
        [InlineData("1310A", 1.15, false)]
        [InlineData("1210", 1.20, true)]
        [InlineData("1000D", 4.06, false)]
        public void Sigma2ByModelAndFirmware(string model, double firmware, bool compatible)
        {
            Assert.Equal(compatible, Beacon(model, firmware).IsSigma2Compatible);
        }

        [Theory]
        [InlineData("1000", 3.0, true)]
        [InlineData("1000", 3.5, false)]
        [InlineData("1000", 4.0, true)]
        [InlineData("1310", 1.16, false)]
        public void SpreadSpectrumByFirmwareAndModel(string model, double firmware, bool compatible)
        {
            Assert.Equal(compatible, Beacon(model, firmware).IsSpreadSpectrumCompatible);
        }

        [Fact]
        public void SpreadSpectrumChannelsDepthModelsAndFactoryValue()
        {
            var beacon = Beacon("1100d", 4.0);
            // Channel numbers from 224 to 255 count as spread spectrum; 223 does not.
            Assert.False(beacon.IsSpreadSpectrumChannelNo(223));
            Assert.True(beacon.IsSpreadSpectrumChannelNo(224));
            Assert.True(beacon.IsSpreadSpectrumChannelNo(255));
            // The lower-case 1100d still counts as a depth model, and a null model gives false
            // rather than an error.
            Assert.True(beacon.IsDepthBeacon);
            Assert.False(Beacon("1100", 4.0).IsDepthBeacon);
            Assert.False(Beacon(null, 4.0).IsDepthBeacon);
            Assert.Equal(15, beacon.FactoryModeValue("12345"));
        }

        [Fact]
        public void CrcMatchesTheKnownCheckValueAndFillsTheFrame()
        {
            // The nine digits are the usual CRC check input, so any change to the CRC parameters
            // changes this expected value.
            Assert.Equal(0x29B1u, BeaconConfig.CRC_Compute("123456789".ToCharArray(), 9));
            // The eee placeholder after the colon is replaced by four upper-case hex digits of the
            // CRC, and the trailing carriage return is kept.
            Assert.Equal("$BN,BV:59DF\r", BeaconConfig.doCRCInsert("$BN,BV:eee\r"));
        }

        [Fact]
        public void RepliesWithABadCrcOrAnInvalidCommandStatus()
        {
            // Not shown, so the state machine stays in its first state and sends nothing
            var form = new BeaconConfig(new string[0]);
            try
            {
                var query = new BeaconConfig.CommandDataType { parameterName = "MN", queryCommand = true, nextStateOnOK = BeaconConfig.MachineStates.Idle };
                // The reply carries 0000 where its CRC belongs, which does not match; the event
                // names both values and the model stays unset.
                Ui.Call(form, "processCommandResponse", "$BN,0010,1100D:0000", query);
                Assert.Contains(Ui.Events(form), e => e.StartsWith("Invalid CRC - Rcvd = 0000, Calc = "));
                Assert.Null(form.beacon.ModelNo);

                // Four question marks in place of the CRC skip the check, and the model value is
                // applied.
                Ui.Call(form, "processCommandResponse", "$BN,0010,1100D:????", query);
                Assert.Contains("CRC Bypassed", Ui.Events(form));
                Assert.Equal("1100D", form.beacon.ModelNo);

                // A reply with no CRC field at all is reported as an exception naming the
                // parameter.
                Ui.Call(form, "processCommandResponse", "$BN,0010,1100D", query);
                Assert.Contains("Exception - MN", Ui.Events(form));

                var set = new BeaconConfig.CommandDataType { parameterName = "MS", parameterValue = "1201", nextStateOnOK = BeaconConfig.MachineStates.Idle };
                // The set command is also written into the private lastCommandSent field, so the
                // form's record of what it sent matches the command passed in.
                typeof(BeaconConfig).GetField("lastCommandSent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, set);
                // A correct CRC is filled in so the check passes, and status 0018 then yields the
                // InvalidCommand state without marking the reply as received.
                Assert.Equal(BeaconConfig.MachineStates.InvalidCommand, Ui.Call(form, "processCommandResponse", BeaconConfig.doCRCInsert("$BN,0018:eee"), set));
                Assert.False(Ui.Get<bool>(form, "responseReceived"));
            }
            finally
            {
                // Runs even when an assertion fails, closing the port before the form is disposed.
                form.comPortClose();
                form.Dispose();
            }
        }
    }
}
