using System;
using System.Management;

namespace Beacon_Configuration_1000_Series
{
    public partial class BeaconConfig
    {
        // Name of the settings file kept under CommonApplicationData (see checkProgramDirectories)
        private const string SETUP_FILENAME = "BeaconSetup.cfg";

        // USB vendor ID of the beacon's serial adaptor, as it appears after "VID_" in a DeviceID
        private static string vendorID = "0403";

        // WMI watcher for USB insertion, started by AddInsertUSBHandler and stopped on close
        private static ManagementEventWatcher usbWatcher;

        // The Sonardyne channel table, as garrolixChannelToSonardyneChannel reads it
        private string[,] sonardyneToGARROLIXChannels { get { return sonardyneToAAEChannels; } }

        // Most events kept in the events list, and most items shown in the event list view
        private const int eventItemsMax = 50;
        private const int eventViewMax = 50;

        delegate void insertListViewItem(string description, EventType eventType);
        delegate void clearListCallback();

        /// <summary>
        /// Icon index of an event in the event list (0 info, 1 warn, 2 error, 3 tick).
        /// </summary>
        public enum EventType
        {
            Info = 0,
            Warn = 1,
            Error = 2,
            Tick = 3
        }

        public enum EventCategory
        {
            Operational
        }

        /// <summary>
        /// States of the command state machine. The first is the worker's state before the form
        /// has loaded, in which doStateMachine does nothing.
        /// </summary>
        public enum MachineStates
        {
            Undefined,
            ProgramLoaded,
            Idle,
            BeaconConnected,
            BeaconNotReady,
            BeaconReady,
            BeaconDisconnected,
            Sigma2Check,
            WaitingForCommandResponse,
            CommandAborted,
            DelayAfterCommand,
            InvalidCommand,
            RequestResend,
            BeaconProgrammerRunning,
            BeaconProgrammerTerminated,
            SonardyneEnable,
            SonardyneEnableComplete,
            USBPortError,
            BeaconErrorOverCurrent,
            MultiFireStart,
            MultiFireWait,
            GetAllValues,
            GetModelNo,
            GetChannelNo,
            GetDepthTelemetry,
            GetFirmwareRevision,
            GetSerialNumber
        }

        /// <summary>
        /// One command in the out queue, with how it is sent, retried and answered.
        /// </summary>
        public struct CommandDataType
        {
            public string command;                  // Full command string with its CRC
            public string parameterName;            // Command name, e.g. "CH"
            public string parameterValue;           // Value of a set command
            public int attempt;                     // Times sent so far
            public int maxAttempts;
            public int timeoutInterval;             // Time to wait for a reply in mS
            public int timeDelayAfterCommand;       // Time for the beacon to take the setting in mS
            public MachineStates nextStateOnOK;
            public MachineStates nextStateOnErrr;
            public bool confirmResponse;            // Tell the operator when it succeeds
            public bool queryCommand;
            public string strUIMessage;             // Name shown to the operator
            public DateTime commandSentTime;
            public bool commandNotSupported;
            public int sonardyneSubState;
        }
    }
}
