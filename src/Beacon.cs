/*
 * Holds one beacon's identity, firmware revisions, switch settings, acoustic protocol options and
 * battery status, and derives capability and health answers from them. Most capability checks
 * combine the MCU firmware revision with the series taken from the model number's first two
 * characters. Every check that reads the revision returns false while it is -1, meaning not yet
 * read. ToString and fromString write and read a "[Beacon Configuration]" block of key=value
 * lines, and fromString loads each key through the same property setter a caller would use.
 * Battery readings map to Good, Warn or Bad by fixed thresholds.
 */
using System;
using System.Text;

namespace Beacon_Configuration_1000_Series
{
    public class Beacon
    {

        /// <summary>
        /// Health rating for the battery status properties. Only BatteryChargeStateState ever
        /// yields Warn; the others give only Good or Bad.
        /// </summary>
        public enum parameterStates
        {
            Good,
            Warn,
            Bad
        };

        #region Beacon
        /// <summary>
        /// Stores the window reference. Every other field starts at its declared default, so both
        /// firmware revisions are -1 and every firmware-based check answers false until a revision
        /// is set.
        /// </summary>
        public Beacon(BeaconConfig mainWindow)
        {
            mainForm = mainWindow;
        }
        #endregion Beacon



        #region Private Variables
        private string modelNo;
        private string serialNo;
        /// <summary>
        /// -1 marks an unknown revision; the capability checks test for exactly this value before
        /// comparing ranges.
        /// </summary>
        private double firmwareMCURevision = -1;
        private double firmwareDSPRevision = -1;
        private bool depthTelemetryOn;
        private byte switchHigh;
        private byte switchLow;
        private string sonarydyneSerialNo;
        private int sonardyneTATMultiple;
        private bool ixBlueEnabled;
        private bool sonardyneWidebandEnabled;
        private int ixBlueReplyCode;
        /// <summary>
        /// Starts at 20 and is not reset by clearAllValues.
        /// </summary>
        private int ixBlueTAT = 20;
        private double batteryVoltage;
        private double batteryChargeCurrent;
        /// <summary>
        /// Starts at -1, which batteryChargeModeAsText reports as "Unknown"; clearAllValues sets 0
        /// instead, which reads as "Error".
        /// </summary>
        private int batteryChargeMode = -1;
        private double batteryTemperatureInKelvin;
        private int batteryChargeState;
        /// <summary>
        /// Set to construction time; the class never updates it itself, so callers must set it when
        /// new battery data arrives.
        /// </summary>
        private DateTime batteryStatusLastUpdateTime = DateTime.Now;
        private int inhibitTime;
        private int tat;
        private bool factoryMode;
        private bool notReady;
        private int vnavID;
        private string description = "None";
        private BeaconConfig mainForm;
        private int tatX;
        /// <summary>
        /// Five-character default; the value is never validated here.
        /// </summary>
        private string sigmaCode = "00000";


        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        #endregion Private Variables

        #region Methods


        /// <summary>
        /// Resets identity, firmware, switch, Sonardyne, description and battery fields. It leaves
        /// the iXBlue reply code and TAT, VNav ID, sigma code, TAT, TATx, inhibit time and the
        /// factory and not-ready flags unchanged. Because both revisions return to -1, every
        /// firmware-based check answers false again until a new revision is stored.
        /// </summary>
        public void clearAllValues()
        {
            modelNo = null;
            serialNo = null;
            batteryVoltage = 0;
            FirmwareMCURevision = -1;
            FirmwareDSPRevision = -1;
            depthTelemetryOn = false;
            switchHigh = 0;
            switchLow = 0;
            sonarydyneSerialNo = null;
            sonardyneTATMultiple = 0;
            description = "None";
            ixBlueEnabled = false;
            SonardyneWidebandEnabled = false;
            batteryChargeCurrent = 0;
            batteryChargeMode = 0;
            batteryChargeState = 0;
            batteryVoltage = 0;
            batteryTemperatureInKelvin = 0;


        }
        #endregion Methods


        #region Properties

        #region Sonardyne Properties
        /// <summary>
        /// Scales the stored multiple by 62.5; a multiple of 4 gives 250, and the setter's 0 to 15
        /// range limits results to 0 through 937.5.
        /// </summary>
        public double SonardyneTAT
        {
            get
            {
                return sonardyneTATMultiple * 62.5;
            }
        }

        public int SonardyneTATMultiple
        {
            get
            {
                return sonardyneTATMultiple;
            }
            set
            {
                // Values outside 0 to 15, including negatives, become 0 rather than being clamped
                // to the nearest limit; 16 or 20 both store 0, and fromString passes loaded values
                // through this same rule.
                if ((value >= 0) && (value <= 15))
                {
                    sonardyneTATMultiple = value;
                }
                else
                {
                    sonardyneTATMultiple = 0;
                }
            }
        }


		/// <summary>
		/// Saved and loaded under the key SonardyneACA. A null value is written as nothing after
		/// the '=', so it reloads as an empty string.
		/// </summary>
		public string SonarydyneSerialNo
		{
			get
			{
				return sonarydyneSerialNo;
			}
			set
			{
				sonarydyneSerialNo = value;
			}
		}

		#endregion Sonardyne Properties

        #region Beacon Serial No
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                serialNo = value;
            }
        }
        #endregion Beacon Serial No

        #region Beacon ModelNo
        public string ModelNo
        {
            get
            {
                return modelNo;
            }
            set
            {
                modelNo = value;
            }
        }
        #endregion Beacon ModelNo

        #region Switch Settings

        /// <summary>
        /// Combines the two nibbles into one byte shown as two hex digits. With switchHigh 14 and
        /// switchLow 3, 14 × 16 + 3 = 227 gives "E3". The byte cast keeps only the low eight bits
        /// if switchHigh exceeds 15.
        /// </summary>
        public string SwitchString
        {
            get
            {
                byte channel = (byte)((switchHigh * 16) + switchLow);
                return channel.ToString("X2");
            }
            set
            {
                // Parses the text as hexadecimal; non-hex text throws FormatException and values
                // above FF throw OverflowException, leaving both nibbles unchanged. "E3" splits
                // into low 3 and high 14.
                byte channel = Convert.ToByte(value, 16);
                switchLow = (byte)(channel & 0x0F);
                switchHigh = (byte)((channel & 0xF0) >> 4);
            }
        }

		/// <summary>
		/// Decimal form of the same two values, each padded to two digits, for example high 14 and
		/// low 3 as "14,03".
		/// </summary>
		public string SwitchKeyString
		{
			get
			{
				return switchHigh.ToString("00") + "," + switchLow.ToString("00");
			}
			set
			{
                // Reads characters 0–1 and 3–4 and ignores the separator between them. Text
                // shorter than five characters throws from Substring. Values are not limited to
                // 0–15 here.
                switchHigh = Convert.ToByte(value.Substring(0, 2));
                switchLow = Convert.ToByte(value.Substring(3, 2));
			}
		}


        public byte SwitchLow
        {
            get
            {
                return switchLow;
            }
            set
            {
                switchLow = value;
            }
        }
        public byte SwitchHigh
        {
            get
            {
                return switchHigh;
            }
            set
            {
                switchHigh = value;
            }
        }
        #endregion Switch Settings

        #region Depth Telemetry
        public bool DepthTelemetryOn
        {
            get
            {
                return depthTelemetryOn;
            }
            set
            {
                depthTelemetryOn = value;
            }
        }
        #endregion Depth Telemetry

        #region ixBlue 
        public bool IxBlueEnabled
        {
            get
            {
                return ixBlueEnabled;
            }
            set
            {
                ixBlueEnabled = value;
            }
        }

        #endregion ixBlue 


        /// <summary>
        /// Reports true whenever the firmware supports wideband but not the WE command, which means
        /// a non-1200/1300 model with a revision from 1.07 up to, but not including, 1.21. For
        /// example, revision 1.10 on model "1010" returns true regardless of the stored flag. From
        /// 4.0 the WE command is supported, so the stored flag is returned and decides the MT and
        /// MS checks.
        /// </summary>
        public bool SonardyneWidebandEnabled
        {
            get
            {
                if (IsSonardyneWidebandCompatible && (!IsWECommandCompliant))
                {
                    return true;
                }                
                else
                {
                    return sonardyneWidebandEnabled;
                }
            }
            set
            {
                sonardyneWidebandEnabled = value;
            }
        }



        
        #region toString
        /// <summary>
        /// Writes the header and nine settings in a fixed order. Firmware, battery, TAT, inhibit
        /// time and status values are not written, so they do not survive a save and reload.
        /// </summary>
        public override string ToString()
        {
            StringBuilder setupStringBuilder = new StringBuilder();
            setupStringBuilder.AppendLine("[Beacon Configuration]");
            setupStringBuilder.AppendLine("Description=" + Description);
            // Written in hex form so the SwitchString setter can read it back unchanged.
            setupStringBuilder.AppendLine("ChannelNo=" + SwitchString);
            setupStringBuilder.AppendLine("DepthModeOn=" + DepthTelemetryOn.ToString());
            setupStringBuilder.AppendLine("SonardyneACA=" + SonarydyneSerialNo);
            setupStringBuilder.AppendLine("SonardyneTATMultiple=" + SonardyneTATMultiple.ToString());
            setupStringBuilder.AppendLine("IxBlueReplyCode=" + IxBlueReplyCode.ToString());
            setupStringBuilder.AppendLine("IxBlueTAT=" + IxBlueTAT.ToString());
            setupStringBuilder.AppendLine("VNavID=" + VNavID.ToString());
            setupStringBuilder.AppendLine("SigmaCode=" + SigmaCode);
            return setupStringBuilder.ToString();
        }
        #endregion toString

        #region fromString
        /// <summary>
        /// Splitting on both CR and LF and dropping empty entries accepts either line ending. Keys
        /// are matched case-sensitively. Keys that are absent keep their current values. A value
        /// that fails to parse throws partway through, after earlier lines have already been
        /// applied.
        /// </summary>
        public void fromString(string setup)
        {
            char[] charSeparators = new char[] { '\n', '\r' };
            string[] lines = setup.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Each setting is "key=value", split at the first '='. The section line has no '='
                // and is skipped, as is any key ToString does not write.
                int separator = line.IndexOf('=');
                if (separator < 0)
                {
                    continue;
                }
                // Everything after the first '=' is kept, so a description that itself contains
                // '=' reloads intact.
                string value = line.Substring(separator + 1);

                switch (line.Substring(0, separator))
                {
                    case "Description":
                        Description = value;
                        break;
                    case "ChannelNo":
                        SwitchString = value;
                        break;
                    case "DepthModeOn":
                        // bool.Parse accepts "True" and "False" without regard to case, which
                        // covers what bool.ToString writes.
                        DepthTelemetryOn = bool.Parse(value);
                        break;
                    case "SonardyneACA":
                        SonarydyneSerialNo = value;
                        break;
                    case "SonardyneTATMultiple":
                        SonardyneTATMultiple = int.Parse(value);
                        break;
                    case "IxBlueReplyCode":
                        IxBlueReplyCode = int.Parse(value);
                        break;
                    case "IxBlueTAT":
                        IxBlueTAT = int.Parse(value);
                        break;
                    case "VNavID":
                        VNavID = int.Parse(value);
                        break;
                    case "SigmaCode":
                        SigmaCode = value;
                        break;
                }
            }
        }
        #endregion fromString

        #endregion Properties

        #region Detect Support Compatibility Support

       
        
        #region Depth Capability
        /// <summary>
        /// True only when the model number ends in 'D' or 'd', as in "1010D". A null or empty model
        /// number gives false.
        /// </summary>
        public bool IsDepthBeacon
        {
            get
            {
                if (ModelNo != null)
                {
                    if (ModelNo.Length > 0)
                    {
                        char ending = ModelNo[ModelNo.Length - 1];
                        if ((ending == 'D') ||
                            (ending == 'd'))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion Depth Capability



        #region Sonardyne Toneburst
        /// <summary>
        /// Only revisions 3.x qualify, on any model outside the 1200/1300 series; 3.5 on model
        /// "1000" gives true and 4.0 gives false.
        /// </summary>
        public bool IsSonardyneToneburstCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 3.0) &&
                    (FirmwareMCURevision < 4.0) &&
                    (!Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion Sonardyne Toneburst

        #region Sonardyne Wideband

        /// <summary>
        /// Two revision windows qualify: 1.07 up to but not including 1.21, and 4.0 or above. So
        /// 1.20 gives true, 1.21 gives false, and 1200/1300 models are always excluded.
        /// </summary>
        public bool IsSonardyneWidebandCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }

                if (((FirmwareMCURevision >= 1.07) &&
                     (FirmwareMCURevision < 1.21))
                    || (FirmwareMCURevision >= 4.0))
                {
                    if (!Is1200or1300Series)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion Sonardyne Wideband

        #region Sonardyne Compatible with WC Commands
        /// <summary>
        /// Unlike the wideband window, this accepts every revision from 1.07 upward, including 2.x
        /// and 3.x, on any model outside the 1200/1300 series.
        /// </summary>
        public bool IsDTCommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 1.07) &&
                    (!Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// From 1.07 up to but not including 1.21 this holds unconditionally. From 4.0 it depends
        /// on SonardyneWidebandEnabled, which at those revisions is the stored flag. The 1200/1300
        /// series never qualifies.
        /// </summary>
        public bool IsMTCommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (!Is1200or1300Series)
                {
                    if ((((FirmwareMCURevision >= 1.07) &&
                         (FirmwareMCURevision < 1.21)) ||
                        ((FirmwareMCURevision >= 4.0) &&
                         SonardyneWidebandEnabled)))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Uses exactly the same conditions as IsMTCommandCompliant, so the two always agree.
        /// </summary>
        public bool IsMSCommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (!Is1200or1300Series)
                {
                    if ((((FirmwareMCURevision >= 1.07) &&
                         (FirmwareMCURevision < 1.21)) ||
                        ((FirmwareMCURevision >= 4.0) &&
                         SonardyneWidebandEnabled)))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Needs revision 4.0 or above outside the 1200/1300 series; SonardyneWidebandEnabled
        /// relies on this to decide when the stored flag counts.
        /// </summary>
        public bool IsWECommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 4.0) &&
                    (!Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 1200/1300 models qualify at any known revision; other models need 4.0 or above. For
        /// example, model "1210" at 1.11 gives true and model "1010" at 3.9 gives false.
        /// </summary>
        public bool IsIBECommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 4.0) ||
                    (Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same rule as IsIBECommandCompliant.
        /// </summary>
        public bool IsIBCCommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 4.0) ||
                    (Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same rule as IsIBECommandCompliant.
        /// </summary>
        public bool IsIBTCommandCompliant
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if ((FirmwareMCURevision >= 4.0) ||
                    (Is1200or1300Series))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion Sonardyne Compatible with WC Commands

        #region Sonardyne Spread Spectrum
        /// <summary>
        /// Outside the 1200/1300 series, revisions up to and including 3.0 or from 4.0 qualify, so
        /// 3.0 gives true and 3.5 gives false.
        /// </summary>
        public bool IsSpreadSpectrumCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (!Is1200or1300Series)
                {
                    if ((FirmwareMCURevision <= 3.0) ||
                        ((FirmwareMCURevision >= 4.0) &&
                        (!Is1200or1300Series)))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Depends only on the argument, not on this beacon. Channels 224 through the byte maximum,
        /// 0xE0 to 0xFF, have a high nibble of 14 or 15; ChannelNo of 0xE3 (227) passes.
        /// </summary>
        public bool IsSpreadSpectrumChannelNo(byte channelNumber)
        {
            if ((channelNumber >= 224) &&
                (channelNumber <= 255))
            {
                return true;
            }
            return false;
        }
        #endregion Sonardyne Spread Spectrum

        #region Sonardyne Trackpoint
        /// <summary>
        /// Any known revision qualifies, as long as the model is outside the 1200/1300 series.
        /// </summary>
        public bool IsTrackpointCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (!Is1200or1300Series)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion Sonardyne Trackpoint

        #region Sonardyne Test Channels

        /// <summary>
        /// Same rule as IsTrackpointCompatible.
        /// </summary>
        public bool IsTestChannelsCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (!Is1200or1300Series)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion Sonardyne Test Channels

        #region Sonardyne Sigma2 Quickset

        /// <summary>
        /// Each series has its own threshold: 1000 models need 4.06 or above, 1100 models always
        /// qualify, and 1200/1300 models need 1.11 or above. Model "1000" at 4.05 gives false.
        /// Models outside these series never qualify.
        /// </summary>
        public bool IsSigma2QuicksetCompatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (((Is1000Series) && (FirmwareMCURevision >= 4.06)) ||
                    (Is1100Series) ||
                    ((Is1200or1300Series) &&
                     (FirmwareMCURevision >= 1.11)))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion Sonardyne Sigma2 Quickset


        #region Sonardyne Sigma Support

        /// <summary>
        /// Writes a diagnostic line to the console on most paths. 1100 models qualify at any known
        /// revision, 12xx models need 1.12 or above, and 13xx models need 1.16 or above. So "1210"
        /// at 1.12 gives true and "1310" at 1.15 gives false. 1000 models never qualify.
        /// </summary>
        public bool IsSigma2Compatible
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    Console.WriteLine("Firmware MCU Revision = -1");
                    return false;
                }
                else if (Is1100Series)
                {
                    Console.WriteLine("1100 Series, Sigma 2 support available");
                    return true;
                }
                else if (Is1200or1300Series)
                {
                    // The first four characters are parsed as the model number, so a model such as
                    // "1210" qualifies, and int.Parse throws on one such as "12AB".
                    if (modelNo.Length >= 4)
                    {
                        if (int.Parse(modelNo.Substring(0, 4)) >= 1200)
                        {
                            Console.WriteLine("Model Number = " + modelNo);
                            // The prefix has already passed Is1200or1300Series, so exactly one of
                            // the two branches below can match.
                            var series = ModelNo.Substring(0, 2);
                            if ((series == "12") && (FirmwareMCURevision >= 1.12))
                            {
                                return true;
                            }
                            else if ((series == "13") && (FirmwareMCURevision >= 1.16))
                            {
                                return true;
                            }
                        }
                    }
                }


                // Reached for 1000 models, for 1200/1300 model numbers shorter than four
                // characters, and for revisions below the series threshold.
                Console.WriteLine("Sigma 2 not available, Model Number = " + modelNo);
                return false;

            }
        }

        /// <summary>
        /// True only for 1100 models with a known revision.
        /// </summary>
        public bool IsSigma2AllowInt
        {
            get
            {
                if (FirmwareMCURevision == -1)
                {
                    return false;
                }
                if (Is1100Series)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion Sonardyne Sigma Support


        #region Sonardyne Firmware Revisions
        /// <summary>
        /// Stored only; none of the checks in this class read it.
        /// </summary>
        public double FirmwareDSPRevision
        {
            get
            {
                return firmwareDSPRevision;
            }
            set
            {
                firmwareDSPRevision = value;
            }
        }

        /// <summary>
        /// This is the value behind every firmware-based check; assigning -1 makes all of them
        /// report false.
        /// </summary>
        public double FirmwareMCURevision
        {
            get
            {
                return firmwareMCURevision;
            }
            set
            {
                firmwareMCURevision = value;
            }
        }
        #endregion Sonardyne Firmware Revisions

        #region IxBlue
        public int IxBlueReplyCode
        {
            get
            {
                return ixBlueReplyCode;
            }
            set
            {
                ixBlueReplyCode = value;
            }
        }
        public int IxBlueTAT
        {
            get
            {
                return ixBlueTAT;
            }
            set
            {
                ixBlueTAT = value;
            }
        }
        #endregion IxBlue

        #region Model Type
        /// <summary>
        /// Compares only the first two characters, so "1010D" counts; null or one-character model
        /// numbers give false. The series checks are mutually exclusive because each needs a
        /// different prefix.
        /// </summary>
        public bool Is1000Series
        {
            get
            {
                if ((ModelNo != null) && (ModelNo.Length >= 2))
                {
                    if (ModelNo.Substring(0, 2) == "10")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Is1100Series
        {
            get
            {
                if ((ModelNo != null) && (ModelNo.Length >= 2))
                {
                    if (ModelNo.Substring(0, 2) == "11")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool Is1200or1300Series
        {
            get
            {
                if ((ModelNo != null) && (ModelNo.Length >= 2))
                {
                    string modelNumber = ModelNo.Substring(0, 2);
                    if ((modelNumber == "12") || (modelNumber == "13"))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Depends only on the model prefix, not on firmware, so it can be true while the revision
        /// is still -1.
        /// </summary>
        public bool isVNAVCompatible
        {
            get
            {
                if (Is1200or1300Series)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Exact inverse of Is1200or1300Series, so a null or empty model number counts as
        /// pinger-compatible.
        /// </summary>
        public bool isPingerCompatible
        {
            get
            {
                if (Is1200or1300Series)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion Model Type



        #endregion Detect Support Compatibility Support


        #region Device Status

        #region Battery Voltage
        public double BatteryVoltage
        {
            get
            {
                return batteryVoltage;
            }
            set
            {
                batteryVoltage = value;
            }
        }
        /// <summary>
        /// At least 10.8 is Good and anything lower is Bad; there is no Warn band. The 0 left by
        /// clearAllValues reads as Bad.
        /// </summary>
        public parameterStates BatteryVoltageState
        {
            get
            {
                parameterStates state = parameterStates.Good;

                if (BatteryVoltage >= 10.8)
                {
                    state = parameterStates.Good;
                }
                else
                {
                    state = parameterStates.Bad;
                }
                return state;
            }
        }
        #endregion Battery Voltage

        #region Battery Charge Current
        public double BatteryChargeCurrent
        {
            get
            {
                return batteryChargeCurrent;
            }
            set
            {
                batteryChargeCurrent = value;
            }
        }
        /// <summary>
        /// Below 140 is Good and 140 or more is Bad. NaN fails both tests and therefore stays Good.
        /// </summary>
        public parameterStates BatteryChargeCurrentState
        {
            get
            {
                int BatteryChargeCurrentBadThreshold = 140;
                parameterStates state = parameterStates.Good;

                if (BatteryChargeCurrent < BatteryChargeCurrentBadThreshold)
                {
                    state = parameterStates.Good;
                }
                if (BatteryChargeCurrent >= BatteryChargeCurrentBadThreshold)
                {
                    state = parameterStates.Bad;
                }
                return state;
            }
        }
        #endregion Battery Charge Current

        #region Battery Charge Mode
        public int BatteryChargeMode
        {
            get
            {
                return batteryChargeMode;
            }
            set
            {
                batteryChargeMode = value;
            }
        }

        /// <summary>
        /// Modes 1 or lower, including the initial -1 and the cleared 0, are Bad; modes 2 or higher
        /// are Good.
        /// </summary>
        public parameterStates BatteryChargeModeState
        {
            get
            {
                parameterStates state = parameterStates.Good;

                if (BatteryChargeMode <= 1)
                {
                    state = parameterStates.Bad;
                }
                if (BatteryChargeMode >= 2)
                {
                    state = parameterStates.Good;
                }
                return state;
            }
        }

        /// <summary>
        /// Reads the field directly. Modes 0 and 1 show "Error", 2 to 4 show "Trickle Charge", 5
        /// shows "Normal Charge" and 6 shows "Fast Charge". Any other value, including -1 or 7,
        /// shows "Unknown".
        /// </summary>
        public string batteryChargeModeAsText
        {
            get
            {
                string txt = "Unknown";

                switch (batteryChargeMode)
                {
                    case 0:
                    case 1:
                        txt = "Error";
                        break;
                    case 2:
                    case 3:
                    case 4:
                        txt = "Trickle Charge";
                        break;
                    case 5:
                        txt = "Normal Charge";
                        break;
                    case 6:
                        txt = "Fast Charge";
                        break;
                }

                return txt;
            }
        }

        #endregion Battery Charge Mode

        #region Battery Temperature

        public double BatteryTemperatureInKelvin
        {
            get
            {
                return batteryTemperatureInKelvin;
            }
            set
            {
                batteryTemperatureInKelvin = value;
            }
        }

        /// <summary>
        /// Converts from kelvin by subtracting 273.15; 313.15 K gives 40 °C.
        /// </summary>
        public double BatteryTemperatureInDegC
        {
            get
            {
                return batteryTemperatureInKelvin - 273.15;
            }
        }
        public parameterStates BatteryTemperatureState
        {
            get
            {
                parameterStates state = parameterStates.Good;

                // The test is strictly greater than, so exactly 40 °C is still Good. The 0 K left
                // by clearAllValues gives -273.15 °C and also reads Good.
                if (BatteryTemperatureInDegC > 40)
                {
                    state = parameterStates.Bad;
                }
                else
                {
                    state = parameterStates.Good;
                }
                return state;
            }
        }


        #endregion Battery Temperature

        #region Battery Charge State
        public int BatteryChargeState
        {
            get
            {
                return batteryChargeState;
            }
            set
            {
                batteryChargeState = value;
            }
        }

        /// <summary>
        /// Below 20 is Bad, 20 to 39 is Warn, and 40 or more is Good; for example, 25 gives Warn.
        /// </summary>
        public parameterStates BatteryChargeStateState
        {
            get
            {
                parameterStates state = parameterStates.Good;

                if (BatteryChargeState < 20)
                {
                    state = parameterStates.Bad;
                }
                if ((BatteryChargeState >= 20) && (BatteryChargeState < 40))
                {
                    state = parameterStates.Warn;
                }
                if (BatteryChargeState >= 40)
                {
                    state = parameterStates.Good;
                }
                return state;
            }
        }
        #endregion Battery Charge State

        #region Status Last Updated
        public DateTime BatteryStatusLastUpdateTime
        {
            get
            {
                return batteryStatusLastUpdateTime;
            }
            set
            {
                batteryStatusLastUpdateTime = value;
            }
        }

        #endregion Status Last Updated

        #region Inhibit Time
        public int InhibitTime
        {
            get
            {
                return inhibitTime;
            }
            set
            {
                inhibitTime = value;
            }
        }


        #endregion Inhibit Time

        #region TAT
        /// <summary>
        /// Plain stored value, separate from SonardyneTAT, IxBlueTAT and TATx, and not saved by
        /// ToString.
        /// </summary>
        public int TAT
        {
            get
            {
                return tat;
            }
            set
            {
                tat = value;
            }
        }
        #endregion TAT

        #region Status

        /// <summary>
        /// Sums the decimal digits of the input, so "1234" gives 10 and an empty string gives 0.
        /// Any non-digit character makes int.Parse throw. The result is only returned; the
        /// FactoryMode flag is not changed.
        /// </summary>
        public int FactoryModeValue(string input)
        {
            int index = 0;
            int sum = 0;
            for (; index < input.Length; index++)
            {
                sum += int.Parse(input.Substring(index, 1));
            }
            return sum;
        }

        public bool FactoryMode
        {
            get
            {
                return factoryMode;
            }
            set
            {
                factoryMode = value;
            }
        }
        public bool NotReady
        {
            get
            {
                return notReady;
            }
            set
            {
                notReady = value;
            }
        }
        #endregion Status

        #region VNav ID

        /// <summary>
        /// Saved and loaded under the key VNavID, and not reset by clearAllValues.
        /// </summary>
        public int VNavID
        {
            get
            {
                return vnavID;
            }
            set
            {
                vnavID = value;
            }
        }
        #endregion VNav ID



        #endregion Device Status





        #region Used by VNAV Editor
        /// <summary>
        /// Builds the same byte as SwitchString using a shift and an OR; high 14 and low 3 give
        /// 0xE3, which is 227.
        /// </summary>
        public byte ChannelNo
        {
            get
            {
                return (byte)((switchHigh << 4) | switchLow);
            }
        }

        /// <summary>
        /// Plain stored value, separate from TAT, and not included in ToString.
        /// </summary>
        public int TATx
        {
            get
            {
                return tatX;
            }
            set
            {
                tatX = value;
            }
        }
        #endregion Used by VNAV Editor





        #region Sigma 2 Code
        /// <summary>
        /// Saved and loaded under the key SigmaCode as raw text, with no length or character
        /// checks.
        /// </summary>
        public string SigmaCode
        {
            get
            {
                return sigmaCode;
            }
            set
            {
                sigmaCode = value;
            }
        }
        #endregion Sigma 2 Code

    }
}
