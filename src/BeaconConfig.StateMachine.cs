/*
 * Runs the beacon's serial protocol as a polled state machine on a background worker. Each
 * doCommand builder formats a "$BN,<code>,<value>:eee\r" string and passes it through doCRCInsert.
 * It wraps the result in a CommandDataType record that carries the retry limit, the timeout, the
 * follow-up state and the UI text, then enqueues it on commandOutQueue. stateMachineWorker_DoWork
 * calls doStateMachine about every 20 ms; the Idle state dequeues one command per tick, and
 * sendCommand records it in lastCommandSent and switches to WaitingForCommandResponse.
 * processCommandResponse checks a reply's CRC and status flags, updates the beacon object and
 * returns the next state. Timeouts lead to lastCommandResend, and once the attempts run out, to
 * CommandAborted. machineState, lastCommandSent, responseReceived, lastStateChangeTime and beacon
 * are shared by all of these steps.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Beacon_Configuration_1000_Series.Properties;
using System.Globalization;


namespace Beacon_Configuration_1000_Series
{
    public partial class BeaconConfig : Form
    {
        #region Machine States

        #region iXBlue and Wideband Commands

        /// <summary>
        ///     This function sends a IBE command to the Beacon. This turns on or off the iXBlue serial interface
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        /// <param name="confirmResponse">Bool - Confirmational Response - Notify Operator When Successful</param>
        private void doCommandIBE(string value, bool confirmResponse)
        {
            // The ':eee' tail is a placeholder position for the checksum; only the string returned
            // by doCRCInsert is queued and written to the port, so any change to this format must
            // still end in ':' followed by four characters.
            var commandString = "$BN,IBE," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            var data = new CommandDataType
                       {
                           command = commandString
                       };
            // A value of "?" marks a query: processCommandResponse then parses the beacon's reply
            // fields, while a set command instead copies parameterValue into the beacon object
            // once the beacon answers without error flags.
            if (value == "?")
            {
                data.parameterName = "IBE";
                data.queryCommand = true;
            }
            else
            {
                data.parameterName = "IBE";
                data.parameterValue = value;
                data.queryCommand = false;
            }
            // Five attempts at 300 ms each mean a silent beacon is retried for roughly 1.5 s (plus
            // up to one 20 ms tick per attempt) before lastCommandResend switches to
            // CommandAborted.
            data.confirmResponse = confirmResponse;
            data.timeDelayAfterCommand = 0;
            data.attempt = 0;
            data.maxAttempts = 5;
            data.timeoutInterval = 300;
            data.nextStateOnOK = MachineStates.Idle;
            data.nextStateOnErrr = MachineStates.CommandAborted;
            // strUIMessage feeds the "Command Failed - ", "Invalid Command - " and "... Applied"
            // events, so the same text appears for queries and sets of this parameter.
            data.strUIMessage = "iXBlue Enabled";
            commandOutQueue.Enqueue(data);
        }


        /// <summary>
        ///     This function sends a WE command to the Beacon. This turns on or off the User Wideband serial interface
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        private void doCommandWE(string value)
        {
            // This overload passes confirmResponse = false, so a successful set raises no "
            // Applied" event and processInvalidCommandResponse raises no "Invalid Command" warning
            // for it.
            doCommandWE(value, false);
        }


        /// <summary>
        ///     This function sends a WE command to the Beacon. This turns on or off the User Wideband serial interface
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        /// <param name="confirmResponse">Bool - Confirmational Response - Notify Operator When Successful</param>
        private void doCommandWE(string value, bool confirmResponse)
        {
            var commandString = "$BN,WE," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            var data = new CommandDataType
                       {
                           command = commandString
                       };
            // As with IBE, "?" builds a query; any other value is kept as parameterValue, although
            // the set-reply switch in processCommandResponse has no WE case, so a successful WE
            // set only repaints.
            if (value == "?")
            {
                data.parameterName = "WE";
                data.queryCommand = true;
            }
            else
            {
                data.parameterName = "WE";
                data.parameterValue = value;
                data.queryCommand = false;
            }
            data.confirmResponse = confirmResponse;
            data.timeDelayAfterCommand = 0;
            data.attempt = 0;
            data.maxAttempts = 5;
            // Same retry budget as IBE: five sends, 300 ms apart, before the command is aborted.
            data.timeoutInterval = 300;
            data.nextStateOnOK = MachineStates.Idle;
            data.nextStateOnErrr = MachineStates.CommandAborted;
            data.strUIMessage = "Sonardyne Wideband Enabled";
            commandOutQueue.Enqueue(data);
        }

        #region IBC - iXBlue Reply Code

        /// <summary>
        ///     This function sends a IBC command to the Beacon. This sets the iXBlue Replby Code
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        private void doCommandIBC(string value)
        {
            // Delegates with confirmResponse = false, so no success or invalid-command event is
            // shown to the operator.
            doCommandIBC(value, false);
        }


        /// <summary>
        ///     This function sends a IBC command to the Beacon. This sets the iXBlue Replby Code
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        /// <param name="confirmResponse">Bool - Confirmational Response - Notify Operator When Successful</param>
        private void doCommandIBC(string value, bool confirmResponse)
        {
            var commandString = "$BN,IBC," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            var data = new CommandDataType
                       {
                           command = commandString
                       };

            // For a set, parameterValue must be hex text, because the set-reply handler converts
            // it back with Convert.ToInt32(value, 16); for example, "0A" is stored as
            // IxBlueReplyCode 10.
            if (value == "?")
            {
                data.parameterName = "IBC";
                data.queryCommand = true;
            }
            else
            {
                data.parameterName = "IBC";
                data.parameterValue = value;
                data.queryCommand = false;
            }

            data.confirmResponse = confirmResponse;
            data.timeDelayAfterCommand = 0;
            data.attempt = 0;
            data.maxAttempts = 5;
            // The timeout here is 1000 ms instead of 300, so with five attempts an unanswered IBC
            // takes about 5 s to reach CommandAborted.
            data.timeoutInterval = 1000;
            data.nextStateOnOK = MachineStates.Idle;
            data.nextStateOnErrr = MachineStates.CommandAborted;
            data.strUIMessage = "iXBlue Reply Code";

            commandOutQueue.Enqueue(data);
        }

        #endregion

        #region IBT - iXBlue TAT

        /// <summary>
        ///     This function sends a IBT command to the Beacon. This sets the iXBlue TAT
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        private void doCommandIBT(string value)
        {
            // Delegates with confirmResponse = false, matching the other single-argument builders.
            doCommandIBT(value, false);
        }


        /// <summary>
        ///     This function sends a IBT command to the Beacon. This sets the iXBlue TAT
        /// </summary>
        /// <param name="value">A string containing the command value. This is in the format of Hexidecimal</param>
        /// <param name="confirmResponse">Bool - Confirmational Response - Notify Operator When Successful</param>
        private void doCommandIBT(string value, bool confirmResponse)
        {
            var commandString = "$BN,IBT," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            var data = new CommandDataType
                       {
                           command = commandString
                       };

            // For a set, the value is hex text that the set-reply handler parses back into
            // IxBlueTAT with base 16.
            if (value == "?")
            {
                data.parameterName = "IBT";
                data.queryCommand = true;
            }
            else
            {
                data.parameterName = "IBT";
                data.parameterValue = value;
                data.queryCommand = false;
            }

            data.confirmResponse = confirmResponse;
            data.timeDelayAfterCommand = 0;
            data.attempt = 0;
            data.maxAttempts = 5;
            // Like IBC, this uses a 1000 ms timeout, giving up to about 5 s of retries.
            data.timeoutInterval = 1000;
            data.nextStateOnOK = MachineStates.Idle;
            data.nextStateOnErrr = MachineStates.CommandAborted;
            data.strUIMessage = "iXBlue Turnaround Time";

            commandOutQueue.Enqueue(data);
        }

        #endregion

        #endregion
        #region Commands

        #region GetAll

        /// <summary>
        ///     This functin sends a multiple "queries" to the Beacon which updates the UI
        /// </summary>
        private void doCommandGetAll()
        {
            // The queries are only queued here; Idle sends them one at a time in this order, and
            // each waits for its reply or timeout before the next leaves, so the full sweep can
            // take several seconds on a slow link.
            doCommandMN();
            // 1200/1300-series beacons skip FS, DT, MS and MT, and they are the only ones that get
            // ID and BS.
            if (!beacon.Is1200or1300Series)
            {
                doCommandFS();
            }
            doCommandWE("?");
            doCommandIBE("?");

            doCommandSN();
            doCommandBV();
            if (beacon.Is1200or1300Series)
            {
                doCommandID();
            }
            if (!beacon.Is1200or1300Series)
            {
                doCommandDT("?");
            }
            doCommandCH("?");

            if (!beacon.Is1200or1300Series)
            {
                doCommandMS("?");
            }
            if (!beacon.Is1200or1300Series)
            {
                doCommandMT("?");
            }

            // IBC and IBT are queried for every model; on beacons without iXBlue support,
            // CommandAborted and processInvalidCommandResponse suppress the resulting failure
            // messages when IxBlueEnabled is false.
            doCommandIBC("?");
            doCommandIBT("?");

            if (beacon.Is1200or1300Series)
            {
                doCommandBS();
            }
            // FW is queued last and is handed MachineStates.Sigma2Check. That state does nothing
            // until FirmwareMCURevision differs from -1, which is what sets beaconReady.
            doCommandFW(MachineStates.Sigma2Check);

        }

        #endregion

        #region SetAll

        /// <summary>
        ///     This functin sends a multiple "set commands" to the Beacon
        /// </summary>
        private void doCommandSetAll()
        {
            // The MS and MT writes are queued only for beacons that report Sonardyne wideband
            // compatibility. The TAT multiple is sent in hex, as the set-reply handler reads it.
            if (beacon.IsSonardyneWidebandCompatible)
            {
                doCommandMS(beacon.SonarydyneSerialNo);
                doCommandMT(beacon.SonardyneTATMultiple.ToString("X1"));
            }

            // The "01"/"00" text matches the DT set-reply handler, which turns DepthTelemetryOn on
            // only when parameterValue equals "01".
            if (beacon.IsDTCommandCompliant)
            {
                doCommandDT(beacon.DepthTelemetryOn ? "01" : "00");
            }
            if (beacon.IxBlueEnabled)
            {
                // "X2" gives at least two upper-case hex digits, for example 10 becomes "0A" and
                // 200 becomes "C8", and the set-reply handler parses these back with base 16.
                doCommandIBC(beacon.IxBlueReplyCode.ToString("X2"));
                doCommandIBT(beacon.IxBlueTAT.ToString("X2"));
            }
            // The switch string is sent with confirmResponse = false, so a successful write adds
            // no " Applied" event.
            doCommandCH(beacon.SwitchString, false);

            if (beacon.Is1200or1300Series)
            {
                // VNavID is sent as four decimal digits, for example 42 becomes "0042"; the VBC
                // set-reply handler reads it back with Convert.ToInt32 in base 10, yielding 42
                // again.
                doCommandVBC(beacon.VNavID.ToString("0000"), false);
            }
            // The sigma code is written only when the channel number is exactly 190; all other
            // channels leave SC untouched.
            if (beacon.ChannelNo == 190)
            {
                doCommandSC(beacon.SigmaCode);
            }
        }

        #endregion

        #endregion

        #region State Machine

        /// <summary>
        ///     This is the main state machine performing all commands
        /// </summary>
        private void stateMachineWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The timer schedules doStateMachine: the first call happens once 100 ms have elapsed,
            // and each call pushes the next deadline 20 ms further (120, 140, ...). If one call
            // runs long, the following calls run back to back until the deadline catches up with
            // the elapsed time.
            var commandTimer = new Stopwatch();
            var currentMilliseconds = 100;
            commandTimer.Start();
            // The loop has no exit condition, so it runs for as long as the worker thread lives.
            while (true)
            {
                //Are the commands in the queue ready to send?
                if (commandTimer.IsRunning && commandTimer.Elapsed.TotalMilliseconds >= currentMilliseconds)
                {
                    currentMilliseconds += 20;
                    doStateMachine();
                }
                else
                {
                    // Between deadlines the thread sleeps 20 ms instead of spinning.
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        ///     This function contains the logic to determine the next state of the state machine
        /// </summary>
        public void doStateMachine()
        {
            // stateCount counts ticks; only DelayAfterCommand resets it to zero.
            stateCount++;
            TimeSpan lastStateChangeElapsedTime;

            switch (machineState)
            {
                    #region ProgramLoaded

                // Runs on the first tick only: it registers the USB insertion handler and then
                // leaves for Idle, which is never followed by a return to this state.
                case MachineStates.ProgramLoaded:
                    AddInsertUSBHandler();
                    setMachineState(MachineStates.Idle);
                    break;

                    #endregion
                    #region Idle
                case MachineStates.Idle:

                    // This measures the time since lastStateChangeTime was last set, and it
                    // governs the keep-alive polling below.
                    lastStateChangeElapsedTime = DateTime.Now.Subtract(lastStateChangeTime);

                    // With no port selected ("N/A"), nothing is polled or sent, but the USB
                    // insertion check further down still runs.
                    if (currentSerialPort != "N/A")
                    {
                        // idlePollTimeInMS is 500 after BeaconReady or Sigma2Check and 5000 while
                        // in BeaconNotReady, so a beacon that is not ready is polled ten times
                        // less often.
                        if (lastStateChangeElapsedTime.TotalMilliseconds >= idlePollTimeInMS)
                        {
                            if (beacon.NotReady)
                            {
                                // While the beacon reports not ready, the keep-alive MN is built
                                // with BeaconNotReady instead of the default, tying each poll to
                                // the readiness recheck.
                                doCommandMN(MachineStates.BeaconNotReady);
                            }
                            else
                            {
                                doCommandMN(); //dummy command to keep comms going
                                if (beacon.Is1200or1300Series)
                                {
                                    //requst battery status if the time elapsed has been met
                                    lastStateChangeElapsedTime =
                                        DateTime.Now.Subtract(beacon.BatteryStatusLastUpdateTime);

                                    // readBatteryStatusInterval is compared in seconds against the
                                    // time since the last parsed BS reply, whose handler stamps
                                    // BatteryStatusLastUpdateTime.
                                    if (lastStateChangeElapsedTime.TotalSeconds >= readBatteryStatusInterval)
                                    {
                                        doCommandBS();
                                    }
                                }
                            }
                        }

                        //If Command Queue is not empty, Send commands
                        if (commandOutQueue.Count != 0)
                        {
                            // Only one command is dequeued per tick. sendCommand moves the machine
                            // out of Idle, so the next one waits until a reply or a failure path
                            // brings the machine back to Idle.
                            CommandDataType currentCommand = commandOutQueue.Dequeue();
                            sendCommand(currentCommand);
                        }
                    }
                    //Check for port change - INSERT
                    if (USBInserted)
                    {
                        //First Check for New Comm Port
                        portsCurrent = SerialPort.GetPortNames();
                        // Only a growth in the number of ports counts as an insertion. If opening
                        // the new port fails, USBInserted and portsPrev stay unchanged, so the
                        // open is retried, and the failure is logged again, on every Idle tick.
                        if (portsPrev.Length < portsCurrent.Length)
                        {
                            string newPortName = getNewComPortName(portsPrev, portsCurrent);

                            addEvent("New Port Detected - " + newPortName, EventType.Info, EventCategory.Operational);
                            //store the current port, for use if there is a port error
                            string oldPort = currentSerialPort;
                            if (!comPortInitialise(newPortName, 9600, 8, Parity.None, StopBits.One))
                            {
                                addEvent("Failed to open port - " + newPortName, EventType.Info, EventCategory.Operational);
                            }

                            else
                            {
                                // The previous port name is kept so that USBPortError can fall
                                // back to it if the new USB port later fails.
                                ComPortInfo.previousPortName = oldPort;
                                currentSerialPort = newPortName;
                                USBCommsSelected = true;
                                USBInserted = false;
                                portsPrev = portsCurrent;
                            }
                        }
                    }
                    break;

                    #endregion

                    #region Beacon Connection
                case MachineStates.BeaconConnected:
                    // Entering this state clears the event list before logging the connection, so
                    // earlier events are dropped from view.
                    clearList();
                    addEvent("Beacon Connected on " + currentSerialPort, EventType.Info, EventCategory.Operational);
                    beaconConnected = true;
                    // The NotReady flag comes from status bit 0x0080 of the reply that led here,
                    // and it decides whether the full value sweep starts now or waits.
                    if (beacon.NotReady)
                    {
                        setMachineState(MachineStates.BeaconNotReady);
                    }
                    else
                    {
                        setMachineState(MachineStates.BeaconReady);
                    }
                    break;
                case MachineStates.BeaconNotReady:
                    // Sets the slower 5 s poll. If the beacon is still not ready, the machine
                    // returns to Idle, and a later poll reply can bring it back here for another
                    // check.
                    idlePollTimeInMS = 5000;
                    if (!beacon.NotReady)
                    {
                        setMachineState(MachineStates.BeaconReady);
                    }
                    else
                    {
                        addEvent("Beacon Not Ready....Please Wait", EventType.Warn, EventCategory.Operational);
                        setMachineState(MachineStates.Idle);
                    }
                    break;

                case MachineStates.BeaconReady:
                    {
                        // Restores the 500 ms poll before queuing the full query sweep.
                        idlePollTimeInMS = 500;
                        //put a big push of commands to the Queue
                        doCommandGetAll();

                        setMachineState(MachineStates.Idle);
                        // ReportProgress(0) makes stateMachineWorker_ProgressChanged repaint the
                        // form once the sweep has been queued.
                        stateMachineWorker.ReportProgress(0); //to get UI to update
                        break;
                    }
                case MachineStates.Sigma2Check:
                    {
                        // The machine stays in this state, doing nothing on each tick, until a FW
                        // or ID reply has set FirmwareMCURevision to something other than -1; no
                        // queued commands are sent meanwhile, because only Idle dequeues.
                        if (beacon.FirmwareMCURevision != -1)
                        {
                            idlePollTimeInMS = 500;
                            beaconReady = true;
                            // SC and ST are queried only for Sigma2-compatible beacons; the ST
                            // reply is what sets initialisedBeacon.
                            if (beacon.IsSigma2Compatible)
                            {
                                doCommandSC("?");
                                doCommandST("?");
                            }
                            setMachineState(MachineStates.Idle);
                        }
                        break;
                    }

                case MachineStates.BeaconDisconnected:
                    addEvent("Beacon Disconnected", EventType.Warn, EventCategory.Operational);
                    // This resets the connection flags and all beacon values, so the next poll
                    // reply that reaches BeaconConnected starts the whole connect sequence again.
                    beaconConnected = false;
                    beaconReady = false;
                    beacon.clearAllValues();
                    // The current port list becomes the baseline for the Idle insertion check, so
                    // only ports added after this point count as new.
                    portsPrev = SerialPort.GetPortNames();
                    //clear all port buffers
                    if (beaconSerialPort.IsOpen)
                    {
                        beaconSerialPort.DiscardInBuffer();
                        beaconSerialPort.DiscardOutBuffer();
                    }
                    setMachineState(MachineStates.Idle);
                    stateMachineWorker.ReportProgress(0);
                    initialisedBeacon = false;
                    break;
                #endregion

                #region Waiting For Command Response
                case MachineStates.WaitingForCommandResponse:
                    // Timing runs from commandSentTime, which sendCommand stamps after each write,
                    // so every resend restarts the timeout.
                    lastStateChangeElapsedTime = DateTime.Now.Subtract(lastCommandSent.commandSentTime);
                    if (lastStateChangeElapsedTime.TotalMilliseconds >= lastCommandSent.timeoutInterval)
                    {
                        //has the response been received? If not, resend
                        if (responseReceived == false)
                        {
                            // lastCommandResend either sends again or, once attempt has reached
                            // maxAttempts, switches to CommandAborted.
                            lastCommandResend();
                        }
                        else
                        {
                            addEvent("Waiting Aborted 2", EventType.Warn, EventCategory.Operational);
                            // If a reply was accepted but the machine is still waiting when the
                            // timeout expires, it simply returns to Idle.
                            setMachineState(MachineStates.Idle);
                        }
                    }
                        //abort if 10s have passed, something wrong
                    else if (lastStateChangeElapsedTime.TotalMilliseconds >= 10000)
                    {
                        addEvent("Waiting Aborted", EventType.Warn, EventCategory.Operational);
                        setMachineState(MachineStates.Idle);
                    }
                    break;
                #endregion

                #region Command Aborted

                case MachineStates.CommandAborted:
                    {
                        //special case: Check to see if the timeout is actually the Beacon disconnecting
                        if (lastCommandSent.parameterName == wuCommand || lastCommandSent.parameterName == "BS")
                        {
                            if (beaconConnected)
                                setMachineState(MachineStates.BeaconDisconnected);
                            else
                                setMachineState(MachineStates.Idle);
                        }
                        else if (lastCommandSent.parameterName == "DT" && beaconConnected)
                        {
                            // A DT timeout is reported as a failure only for DT-compliant beacons;
                            // for the others it is logged as "Depth Mode Applied".
                            if (beacon.IsDTCommandCompliant)
                            {
                                addEvent("Command Failed - " + lastCommandSent.strUIMessage, EventType.Error,
                                         EventCategory.Operational);
                            }
                            else
                            {
                                addEvent("Depth Mode Applied", EventType.Tick, EventCategory.Operational);
                            }
                            if (lastCommandSent.timeDelayAfterCommand != 0)
                            {
                                // Resetting lastStateChangeTime here restarts the Idle poll timer;
                                // both branches still end in Idle.
                                lastStateChangeTime = DateTime.Now;
                                setMachineState(MachineStates.Idle);
                            }
                            else
                            {
                                setMachineState(MachineStates.Idle);
                            }
                        }
                        else
                        {
                            //General command failure notification
                            bool confirm = true;
                            // Idle is set before the checks, so the failure message below does not
                            // affect the next state.
                            setMachineState(MachineStates.Idle);
                            // Each check silences the failure for a command the beacon is known
                            // not to support. For example, an IBC timeout on a beacon with
                            // IxBlueEnabled false produces no event.
                            if (lastCommandSent.parameterName == "WE" && beacon.IsWECommandCompliant == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "MS" && beacon.IsSonardyneWidebandCompatible == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "MT" && beacon.IsSonardyneWidebandCompatible == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "IBE" && beacon.IsIBECommandCompliant == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "IBC" && beacon.IxBlueEnabled == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "IBT" && beacon.IxBlueEnabled == false)
                            {
                                confirm = false;
                            }
                            if (lastCommandSent.parameterName == "FS" && (beacon.Is1200or1300Series))
                            {
                                confirm = false;
                            }
                            if (confirm)
                            {
                                addEvent("Command Failed - " + lastCommandSent.strUIMessage, EventType.Error,
                                         EventCategory.Operational);
                            }
                        }
                        break;
                    }

                    #endregion

                    #region Delay After Command

                case MachineStates.DelayAfterCommand:
                    lastStateChangeElapsedTime = DateTime.Now.Subtract(lastStateChangeTime);
                    // Waits timeDelayAfterCommand milliseconds from lastStateChangeTime;
                    // lastCommandResend sets this delay to 100 ms on every resend.
                    if (lastStateChangeElapsedTime.TotalMilliseconds >= lastCommandSent.timeDelayAfterCommand)
                    {
                        // machineStateAfterDelay is used as it stands; it is not set anywhere in
                        // this method.
                        setMachineState(machineStateAfterDelay);
                        stateCount = 0;
                    }
                    break;

                    #endregion

                    #region InvalidCommand
                case MachineStates.InvalidCommand:
                    // An invalid-command reply to wuCommand while disconnected still proves that a
                    // beacon is answering, so it is taken as a connection.
                    if (lastCommandSent.parameterName == wuCommand && !beaconConnected)
                    {
                        setMachineState(MachineStates.BeaconConnected);
                    }
                    else
                    {
                        // Idle is set before the resend, so that sendCommand can replace it with
                        // WaitingForCommandResponse or an error state.
                        setMachineState(MachineStates.Idle);
                        processInvalidCommandResponse(ref lastCommandSent);
                        // The command is resent only if no valid reply arrived and
                        // processInvalidCommandResponse did not mark it as unsupported by this
                        // beacon.
                        if (responseReceived == false && lastCommandSent.commandNotSupported == false)
                        {
                            lastCommandResend();
                        }
                    }
                    break;

                    #endregion

                    #region RequestResend
                case MachineStates.RequestResend:
                    // processCommandResponse returns this state when status bit 0x0004 is set; the
                    // resend still counts against maxAttempts.
                    lastCommandResend();
                    break;

                    #endregion

                    #region BeaconProgrammerTerminated

                case MachineStates.BeaconProgrammerTerminated:
                    addEvent("Beacon Programmer Finished", EventType.Info, EventCategory.Operational);
                    //This is to re-initialise the port if the BeaconProgrammer was canceled mid-communication
                    comPortInitialise(currentSerialPort, 9600, 8, Parity.None, StopBits.One);
                    setMachineState(MachineStates.Idle);
                    break;

                    #endregion

                    #region SonardyneEnableComplete

                case MachineStates.SonardyneEnableComplete:
                    addEvent("Sonardyne Enable Completed", EventType.Tick, EventCategory.Operational);
                    // Re-queries every value so the UI reflects the beacon's new wideband
                    // configuration.
                    doCommandGetAll();
                    setMachineState(MachineStates.Idle);
                    break;

                    #endregion

                    #region USBPortError

                case MachineStates.USBPortError:
                    // Falls back to the port recorded when the USB port was opened; it is reopened
                    // only if that name is neither "N/A" nor null.
                    currentSerialPort = ComPortInfo.previousPortName;
                    USBCommsSelected = false;
                    if (currentSerialPort != "N/A")
                    {
                        if (currentSerialPort != null)
                            comPortInitialise(currentSerialPort, 9600, 8, Parity.None, StopBits.One);
                    }
                    // Passing through BeaconDisconnected clears the beacon state and resets the
                    // port baseline for insertion detection.
                    setMachineState(MachineStates.BeaconDisconnected);
                    break;
                    #endregion

                    #region BeaconErrorOverCurrent

                case MachineStates.BeaconErrorOverCurrent:
                    // processCommandResponse returns this state when a BS reply gives
                    // BatteryChargeCurrentState as Bad; doCommandBE(1) is then queued and sent
                    // from Idle.
                    addEvent("Over Current Error - Switch off charging", EventType.Error, EventCategory.Operational);
                    doCommandBE(1);
                    setMachineState(MachineStates.Idle);
                    break;

                    #endregion

                    #region MultiFire
                case MachineStates.MultiFireStart:
                    // MultiFireStart only returns to Idle.
                    setMachineState(MachineStates.Idle);
                    break;

                case MachineStates.GetAllValues:
                case MachineStates.GetModelNo:
                case MachineStates.GetChannelNo:
                case MachineStates.GetDepthTelemetry:
                case MachineStates.GetFirmwareRevision:
                case MachineStates.GetSerialNumber:
                case MachineStates.BeaconProgrammerRunning:
                case MachineStates.SonardyneEnable:
                case MachineStates.MultiFireWait:
                // These states have no handler, so the machine stays in them until something
                // outside this method changes machineState.
                default:
                    break;

                    #endregion

                    #endregion
            }
        }

        private void multifireConnected()
        {
        }

        private void stateMachineWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Invalidate(true) repaints the form and its child controls after the
            // ReportProgress(0) calls from BeaconReady and BeaconDisconnected.
            Invalidate(true);
        }

        #endregion

        #region Invalid Command Response

        /// <summary>
        ///     This function looks at the current parameter that is being written to, and do a check to see if that command is
        ///     applciable to that beacon. If the response was true, it is a warning message, it is fine to continue to the next
        ///     State.
        /// </summary>
        /// <param name="command">A reference to the received command</param>
        private void processInvalidCommandResponse(ref CommandDataType command)
        {
            var confirmCommand = true;
            // The flag is cleared first so that an earlier classification of the same command
            // cannot suppress its resend.
            command.commandNotSupported = false; //clear

            switch (command.parameterName)
            {
                case "MS":
                    // MS and MT are treated as unsupported when either the command-compliance flag
                    // or SonardyneWidebandEnabled is false. Setting commandNotSupported makes
                    // InvalidCommand skip the resend.
                    if (!beacon.IsMSCommandCompliant || !beacon.SonardyneWidebandEnabled)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;
                case "MT":
                    if (!beacon.IsMTCommandCompliant || !beacon.SonardyneWidebandEnabled)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;

                    #region WE Command

                case "WE":
                    if (!beacon.IsWECommandCompliant)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;

                    #endregion

                    #region iXBlue Commands

                    #region IBE - iXBlue Enable

                case "IBE":
                    if (!beacon.IsIBECommandCompliant)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;

                    #endregion

                    #region IBC - iXBlue Reply Code

                // IBC and IBT also need IxBlueEnabled; a beacon with iXBlue turned off rejects
                // them without triggering a retry.
                case "IBC":
                    if (!beacon.IsIBCCommandCompliant || !beacon.IxBlueEnabled)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;

                    #endregion

                    #region IBT - iXBlue TAT

                case "IBT":
                    if (!beacon.IsIBTCommandCompliant || !beacon.IxBlueEnabled)
                    {
                        confirmCommand = false;
                        command.commandNotSupported = true;
                    }
                    break;

                    #endregion

                    #endregion
            }
            // The operator is warned only for a command the beacon should support, and only when
            // the command asked for confirmation. Parameter names without a case here always count
            // as supported.
            if (confirmCommand && command.confirmResponse)
            {
                addEvent("Invalid Command - " + command.strUIMessage, EventType.Warn, EventCategory.Operational);
            }
        }

        /// <summary>
        ///     This function contains the logic to resend the last sent command
        /// </summary>
        private void lastCommandResend()
        {
            // attempt is incremented by sendCommand on every send, so with maxAttempts 5 the
            // command is written five times at most.
            if (lastCommandSent.attempt >= lastCommandSent.maxAttempts)
            {
                setMachineState(MachineStates.CommandAborted);
            }
            else if (responseReceived == false)
            {
                // Every resend sets a 100 ms post-command delay on the stored command; the first
                // send keeps the delay its builder set.
                lastCommandSent.timeDelayAfterCommand = 100;
                // If responseReceived is already true and attempts remain, nothing is sent and the
                // state is left as it was.
                sendCommand(lastCommandSent);
            }
        }

        #endregion

        #region Serial Comms

        /// <summary>
        ///     This function sends the next command to the Beacon
        /// </summary>
        /// <param name="command">
        ///     An object of type commandDataType contains the command, parameter name, value and other
        ///     parameters: Confimration: Is a confirmation requred User notification When Time Delay after command: Length of time
        ///     to wait before sending the next command Attempt: Number of times the command has been sent Max attempt: The maximum
        ///     times the command will be sent Timeoutinterval: Time to wait after sending command before resending Ok Next State:
        ///     The state to enter if command sent successfullt
        /// </param>
        private void sendCommand(CommandDataType command)
        {
            try
            {
                // A closed port leads to USBPortError when USB comms are selected and to
                // CommandAborted otherwise; in both cases portOK is cleared and nothing is
                // written.
                if (USBCommsSelected)
                {
                    if (beaconSerialPort.IsOpen == false)
                    {
                        portOK = false;
                        ComPortInfo.USBActive = false;
                        setMachineState(MachineStates.USBPortError);
                    }
                }
                else
                {
                    if (beaconSerialPort.IsOpen == false)
                    {
                        portOK = false;
                        setMachineState(MachineStates.CommandAborted);
                    }
                }
                // portOK is only ever cleared in this method, never set back to true, so after a
                // closed-port failure nothing is sent until other code restores it.
                if (portOK)
                {
                    // responseReceived is cleared before the state change and the write, so a flag
                    // left by the previous command cannot satisfy this one.
                    responseReceived = false;
                    setMachineState(MachineStates.WaitingForCommandResponse);
                    lastCommandSent = command;
                    lastCommandSent.attempt++;
                    beaconSerialPort.Write(command.command);
                    writeToLogFile(command.command, true);
                    // The send time is stamped after Write returns, so the response timeout
                    // excludes the time spent writing.
                    lastCommandSent.commandSentTime = DateTime.Now;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A failed write, including access being denied when the USB device disappears,
                // goes to USBPortError, which falls back to the previous port.
                setMachineState(MachineStates.USBPortError);
            }
            catch
            {
                setMachineState(MachineStates.USBPortError);
            }
        }

        #endregion


        #region processCommandResponse

        /// <summary>
        ///     This function contains the sequence that performs the actions necessary. The response string is seperated into
        ///     individual variables, based on the received header. For example, if the header is MV, then the Beacon Model No.
        ///     serial no, fw ver and Switch string are obtained from the received response, and populated on the UI. The response
        ///     is verified though a CRC sequence, and an event is created if invalid.
        /// </summary>
        /// <param name="response">The Command sent reponse received by the program</param>
        /// <param name="commandSent">The command that was sent to the beacon</param>
        /// <returns>The next state which the state machine resides in</returns>
        private MachineStates processCommandResponse(string response, CommandDataType commandSent)
        {
            string[] responseValues;
            char[] chrSplit = {',', ':'};
            UInt32 responseStatusFlag = 0;
            var statusOK = false;
            // nextState defaults to Idle but is replaced by the command's nextStateOnOK at the
            // start of the try block, so error paths normally return nextStateOnOK.
            var nextState = MachineStates.Idle;
            var crcFail = false;

            try
            {
                nextState = commandSent.nextStateOnOK;
                #region CRC Check

                // The reply must end in ':' followed by exactly four characters, so the colon sits
                // at Length - 5; any extra trailing character fails this check.
                var crcPos = response.LastIndexOf(':');

                if (crcPos == -1 || response.Length - crcPos != 5)
                {
                    crcFail = true;
                    throw new ArgumentOutOfRangeException("Invalid String - No CRC found");
                }
                var crcString = response.Substring(crcPos + 1, 4);
                // A CRC field starting with '?' skips validation and only logs a warning.
                // Otherwise the four characters are read as hex and compared with CRC_Compute,
                // which is given crcPos + 1, the count of characters up to and including the
                // colon.
                if (crcString[0] != '?')
                {
                    var rcvdCRC = Convert.ToUInt32(crcString, 16);
                    var calcCRC = CRC_Compute(response.ToCharArray(), crcPos + 1);
                    if (calcCRC != rcvdCRC)
                    {
                        crcFail = true;
                        addEvent(
                            "Invalid CRC - Rcvd = " + crcString + ", Calc = " + calcCRC.ToString("X4"),
                            EventType.Error,
                            EventCategory.Operational);
                    }
                }
                else
                {
                    addEvent("CRC Bypassed", EventType.Warn, EventCategory.Operational);
                }
                // A CRC mismatch returns early, before responseReceived is assigned at the end, so
                // the flag keeps the false value set by sendCommand and the timeout path will
                // resend.
                if (crcFail)
                {
                    return nextState;
                }

                #endregion

                #region No CRC Issues

                // Splitting on both ',' and ':' puts the hex status flags at index 1, the payload
                // from index 2 onward, and the CRC in the last element.
                responseValues = response.Split(chrSplit);
                responseStatusFlag = UInt32.Parse(responseValues[1], NumberStyles.HexNumber);

                // The factory-mode bit (0x0100) and the not-ready bit (0x0080) are copied on every
                // reply that passes the CRC check, whatever the other bits say.
                beacon.FactoryMode = ((responseStatusFlag & 0x0100) == 0x0100);
                beacon.NotReady = ((responseStatusFlag & 0x0080) == 0x0080);

                if (responseStatusFlag != 0)
                {
                    // The mask ignores bits 0x0100, 0x0080 and 0x0010. For example, a status of
                    // 0x0180 counts as OK, while 0x000C sets both checks below, and InvalidCommand
                    // wins because it is tested last.
                    if ((responseStatusFlag & ~0x0190u) != 0) // if bitmasked errors are set
                    {
                        // For any other command, an error bit other than 0x0004 or 0x0008 leaves
                        // nextState at nextStateOnOK, but statusOK stays false and no values are
                        // stored.
                        if (lastCommandSent.parameterName != wuCommand)
                        {
                            if ((responseStatusFlag & 0x0004) == 0x0004) // Is it a buffer overun error?
                            {
                                nextState = MachineStates.RequestResend;
                            }
                            if ((responseStatusFlag & 0x0008) == 0x0008) // Is it a Invalid Cmd issue?
                            {
                                nextState = MachineStates.InvalidCommand;
                            }
                        }
                        else //special case - the beacon might be reset!
                        {
                            // For wuCommand, an error reply still counts as a sign of life and
                            // starts the connect sequence when no connection exists, although its
                            // values are not parsed.
                            if (!beaconConnected)
                            {
                                nextState = MachineStates.BeaconConnected;
                            }
                        }
                    }
                    else //it's actually ok - dispite the extra bits
                    {
                        // Any reply with only tolerated bits set marks the first contact, sending
                        // the machine to BeaconConnected while no connection exists.
                        if (!beaconConnected)
                        {
                            nextState = MachineStates.BeaconConnected;
                        }
                        statusOK = true;
                    }
                }
                else
                {
                    statusOK = true;
                }
                if (statusOK)
                {
                    if (commandSent.queryCommand) // This is if the command is in the form of "CP,?:eeee".
                    {
                        switch (commandSent.parameterName)
                        {
                            case "BS": //query only
                                // Raw fields are scaled: the voltage is divided by 1000 (12450
                                // becomes 12.45), the charge current by 10 and the Kelvin
                                // temperature by 100.
                                beacon.BatteryVoltage = ((Convert.ToDouble(responseValues[3])/1000.0));
                                beacon.BatteryChargeCurrent = (Convert.ToDouble(responseValues[4])/10.0);
                                beacon.BatteryTemperatureInKelvin = (Convert.ToDouble(responseValues[5])/100.0);
                                beacon.BatteryChargeState = Convert.ToInt32(responseValues[6]);
                                beacon.BatteryChargeMode = Convert.ToInt32(responseValues[7]);
                                beacon.BatteryStatusLastUpdateTime = DateTime.Now;
                                //check battery charging
                                if (beacon.BatteryChargeCurrentState == Beacon.parameterStates.Bad)
                                {
                                    nextState = MachineStates.BeaconErrorOverCurrent;
                                }
                                if (beacon.BatteryChargeModeState == Beacon.parameterStates.Bad)
                                {
                                    addEvent("Battery Charge Error Condition - Please Disconnect Beacon Immediately",
                                             EventType.Error, EventCategory.Operational);
                                }
                                Invalidate();
                                break;
                            case "BV": //query only
                                // The final character of the field is dropped before it is parsed
                                // as a number.
                                beacon.BatteryVoltage = (Convert.ToDouble(responseValues[2].Substring(0,
                                                                                                      responseValues[2].
                                                                                                          Length - 1)));
                                Invalidate();
                                break;
                            case "CH": //query only
                                beacon.SwitchString = responseValues[2];
                                Invalidate();
                                break;
                            case "DT": //query only
                                // Only an integer value of 1 turns depth telemetry on; a DT reply
                                // also starts the connect sequence when no connection exists.
                                beacon.DepthTelemetryOn = (Convert.ToInt32(responseValues[2]) == 1);
                                if (!beaconConnected)
                                {
                                    nextState = MachineStates.BeaconConnected;
                                }
                                Invalidate();
                                break;

                            case "FS": //query only
                                // An empty FS field leaves the previous DSP revision unchanged.
                                if (responseValues[2].Length > 0)
                                {
                                    beacon.FirmwareDSPRevision = Convert.ToDouble(responseValues[2]);
                                    Invalidate();
                                }
                                break;

                            case "FW": //query only
                                // Storing a revision other than -1 here releases the Sigma2Check
                                // wait.
                                beacon.FirmwareMCURevision = Convert.ToDouble(responseValues[2]);
                                Invalidate();
                                break;
                            case "IBC": //query only
                                // Reply codes arrive as hex, for example "0A" gives 10, matching
                                // the "X2" format used when setting them.
                                beacon.IxBlueReplyCode = Convert.ToInt32(responseValues[2], 16);
                                break;
                            case "IBE": //query only
                                // Only the exact text "1" counts as enabled; any other value
                                // disables iXBlue, which in turn silences IBC and IBT failures.
                                beacon.IxBlueEnabled = (responseValues[2] == "1");
                                break;

                            case "IBT": //query only
                                beacon.IxBlueTAT = Convert.ToInt32(responseValues[2], 16);
                                break;

                            case "ID": //query only
                                // An ID reply carries model, serial number, MCU firmware revision,
                                // switch string, VNav ID, inhibit time and TAT in fields 3 to 9;
                                // the firmware value also satisfies the Sigma2Check wait.
                                beacon.ModelNo = responseValues[3];
                                beacon.SerialNo = responseValues[4];
                                beacon.FirmwareMCURevision = double.Parse(responseValues[5]);
                                beacon.SwitchString = responseValues[6];
                                beacon.VNavID = int.Parse(responseValues[7]);
                                beacon.InhibitTime = int.Parse(responseValues[8]);
                                beacon.TAT = int.Parse(responseValues[9]);
                                Invalidate();
                                break;

                            case "MN": //query only
                                beacon.ModelNo = responseValues[2];
                                Invalidate();
                                break;

                            case "MS": //query only
                                beacon.SonarydyneSerialNo = responseValues[2];
                                Invalidate();
                                break;
                            case "MT": //query only
                                // The TAT multiple is parsed as hex, matching the "X1" text that
                                // doCommandSetAll sends.
                                beacon.SonardyneTATMultiple = Convert.ToInt32(responseValues[2], 16);
                                Invalidate();
                                break;
                            case "SN": //query only
                                beacon.SerialNo = responseValues[2];
                                Invalidate();
                                break;

                            case "VBC": //query only
                                beacon.VNavID = int.Parse(responseValues[2]);
                                Invalidate();
                                break;
                            case "WE":
                                beacon.SonardyneWidebandEnabled = (responseValues[2] == "1");
                                break;
                                //Sigma Values
                                //identifiers clash with non-Sigma beacons, so code is all together

                            case "SC":
                                beacon.SigmaCode = responseValues[2];
                                // The sigma code is stored before getSigmaValues runs, so that
                                // call sees the new code.
                                getSigmaValues();
                                break;

                                //this is non-nominal to sigma beacon operations
                            case "ST":
                                beacon.TATx = int.Parse(responseValues[2]);
                                // initialisedBeacon is set only by a parsed ST reply and is
                                // cleared by BeaconDisconnected.
                                initialisedBeacon = true;
                                break;
                        }
                    }
                    else // This is if the command is a set command "CP,OK:eeee
                    {
                        const string okApplied = " Applied";
                        // Set replies take their values from the command as it was sent, not from
                        // the reply text, and the stored value is assumed to be what the beacon
                        // applied.
                        nextState = lastCommandSent.nextStateOnOK;
                        switch (lastCommandSent.parameterName)
                        {
                            case "CH": //set
                                beacon.SwitchString = lastCommandSent.parameterValue;
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;
                            case "DT":
                                // Mirrors doCommandSetAll: only "01" means telemetry is on.
                                beacon.DepthTelemetryOn = (lastCommandSent.parameterValue == "01");
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;

                            case "IBC":
                                beacon.IxBlueReplyCode = Convert.ToInt32(lastCommandSent.parameterValue, 16);
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;

                            case "IBT":
                                beacon.IxBlueTAT = Convert.ToInt32(lastCommandSent.parameterValue, 16);
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;

                            case "MN": //set
                                beacon.ModelNo = lastCommandSent.parameterValue;
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;
                            case "MS": //set
                                beacon.SonarydyneSerialNo = lastCommandSent.parameterValue;
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;
                            case "MT": //set
                                beacon.SonardyneTATMultiple = Convert.ToInt32(lastCommandSent.parameterValue, 16);
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;
                            case "SN": //set
                                beacon.SerialNo = lastCommandSent.parameterValue;
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;

                            case "VBC": //set
                                // VNavID is parsed in decimal, so the "0000"-padded text from
                                // doCommandSetAll reads back as the same number.
                                beacon.VNavID = Convert.ToInt32(lastCommandSent.parameterValue);
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;

                                //Sigma values
                                //NOTE - need seperate case statements for sigma values because identifiers 
                                // are the same for non-sigma beacons (CSC,CST exist instead of SC, ST)

                            case "SC": //set
                                beacon.SigmaCode = lastCommandSent.parameterValue;
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                //turn off program terminate button, to come out of programmer
                                Global.commandsComplete = true;
                                break;

                            case "ST": //set 
                                beacon.TATx = Convert.ToInt32(lastCommandSent.parameterValue);
                                if (lastCommandSent.confirmResponse)
                                {
                                    addEvent(lastCommandSent.strUIMessage + okApplied, EventType.Tick,
                                             EventCategory.Operational);
                                }
                                break;
                        }
                    }
                    Invalidate();
                }

                #endregion
            }

            catch
            {
                // Any parse or index failure ends here. If it happens after statusOK was set, for
                // example a BS reply with fewer than eight fields, responseReceived still ends up
                // true and no resend follows.
                addEvent("Exception - " + commandSent.parameterName,
                         EventType.Error, EventCategory.Operational);
            }
            // The timeout handling in WaitingForCommandResponse and lastCommandResend reads this
            // flag to decide whether to resend.
            responseReceived = statusOK;
            return nextState;
        }

        #endregion
    }
}
