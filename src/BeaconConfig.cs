using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.IO.Ports;
using System.Linq;
using System.Management;    // required for query


namespace Beacon_Configuration_1000_Series
{
    public partial class BeaconConfig : Form
    {
        private static string DEFAULT_PASSWORD = "<DEFAULT_PASSWORD>";

        public bool USBCommsSelected;
        public static bool USBInserted;

        private string[] portsCurrent = SerialPort.GetPortNames();
        private string[] portsPrev = SerialPort.GetPortNames();
        public bool initialisedBeacon = false;

        /// <summary>
        /// Value sent for the turnaround time until the user picks another.
        /// </summary>
        public int TATx = 75;      // Set to max range for default 
        public string password = DEFAULT_PASSWORD;
        private bool passwordFound = false;

        private int idlePollTimeInMS = 500;
        /// <summary>
        /// Counted in idle poll ticks: 10 ticks at 500 ms is one battery read every 5 s. Changing
        /// idlePollTimeInMS changes this period.
        /// </summary>
        private int readBatteryStatusInterval = 10;   // 10 * 0.5 S = 5 S

        public bool engineeringModeActive = false;
        public string systemConfigFileName;
        private bool portOK = false;
        private string lastDataReceived;
        public bool beaconConnected = false;
        public bool beaconReady = false;
        private bool responseReceived = false;
        private string beaconConfigFileCurrentlyLoaded;
        private string beaconProgrammerPath;

        private string wuCommand = "MN";

        private CommandDataType lastCommandSent;
        private Queue<CommandDataType> commandOutQueue;          // Out queue of command objects

        public MachineStates machineState;        // Current state of command state machine   
        public MachineStates machineStateNext;    // State after an error
        public MachineStates machineStateAfterDelay;
        public int machineStateWaitTime;                                  // Delay after any command before sending next command
        /// <summary>
        /// Unsigned, so it wraps to 0 after UInt32.MaxValue ticks instead of going negative.
        /// </summary>
        public uint stateCount = 0;                                       // Incremented every time state machine is ticked, for use in timing
        public int sonardyneSubState = 0;
        private DateTime lastStateChangeTime;

        // This dataset will be used to store the receieved data
        private DataSet thisDataSet = new DataSet();

        public SerialPort beaconSerialPort = new SerialPort();
        public string currentSerialPort = "N/A";

        //  Lists used to poopulate comboBoxes
        public double [] SonardyneTATalues = new double[] { 62.5, 125, 187.5, 250, 312.5, 375, 437.5, 500, 562.5, 625, 687.5, 750, 812.5, 875 };
        /// <summary>
        /// Entries are two-digit strings so they can be placed directly into a command; the range
        /// jumps from "15" to "33".
        /// </summary>
        public string [] SonardyneACAHigh = new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14", "15", "33", "34", "35", "36", "37", "38", "39", "40", "41", "42", "43", "44", "45", "46", "47" };
        public string [] SonardyneACALow = new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14" };

        /// <summary>
        /// Each row holds a quick-set label, a value, a number and a channel code from the
        /// sonardyneToAAEChannels first column. For example, "A1" pairs "4701", "4" and "CA".
        /// </summary>
        public string[,] quickSetValues = new string[,] { {"A1", "4701", "4", "CA"}, {"A2", "4703", "6", "CA"}, {"A3", "4705", "8", "CA"},
                                      {"B1", "4601", "4", "CB"}, {"B2", "4603", "6", "CB"}, {"B3", "4605", "8", "CB"},
                                      {"C1", "4501", "4", "C1"}, {"C2", "4503", "6", "C1"}, {"C3", "4505", "8", "C1"}};

        // Combobox lists for selecting Channel No
        public string[,] sonardyneToAAEChannels = new string[,] { {"C0", "CIF"}, {"C1", "MF0"}, {"C2", "MF1"}, {"C3", "MF2"}, {"C4", "MF3"}, {"C5", "MF4"},
                                                                  {"C6", "MF5"}, {"C7", "MF6"}, {"C8", "MF7"}, {"C9", "MF8"}, {"CA", "MF9"}, {"CB", "MF10"},
                                                                  {"CC", "MF11"}, {"CD", "MF12"}, {"CE", "MF13"}, {"CF", "MF14"}
                                                                };
                                                               
        public int [] IxBlueReplyIDs = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 22, 23 };
        /// <summary>
        /// Sized for the 181 values 20 to 200 filled in BeaconConfig_Load.
        /// </summary>
        public int [] IxBlueTATs = new int[181];

        // Create list to store events as list objects
        private List<EventItem> events = new List<EventItem>();

        // Set public property of whether or not to log to file
        public bool logToFile = false;

        public Beacon beacon;

        private IContainer components;
        private BackgroundWorker stateMachineWorker;
        private TextBox textBoxBatteryVoltage;
        private TextBox textBoxFirmwareRevision;
        private TextBox textBoxModelNo;
        private TextBox textBoxSerialNo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label5;
        private GroupBox groupBoxCurrentBeaconSetup;
        private TextBox textBoxSonardyneSerialNo;
        private Label label7;
        private Label label8;
        private TextBox textBoxACAValue;
        private GroupBox groupBoxSonardyneWideband;
        private RadioButton radioButtonQuickSetA2;
        private RadioButton radioButtonQuickSetA1;
        private ComboBox comboBoxSonardyneTATMultiple;
        private ComboBox comboBoxSonardyneACAHigh;
        private ComboBox comboBoxSonardyneACALow;
        private GroupBox groupBoxSonardyneQuickset;
        private RadioButton radioButtonQuickSetC1;
        private RadioButton radioButtonQuickSetB1;
        private RadioButton radioButtonQuickSetC3;
        private RadioButton radioButtonQuickSetB3;
        private RadioButton radioButtonQuickSetA3;
        private RadioButton radioButtonQuickSetC2;
        private RadioButton radioButtonQuickSetB2;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem beaconSetupToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonOpenBeaconConfigFile;
        private ToolStripButton toolStripButtonSaveBeaconConfigFile;
        private RichTextBox richTextBox1;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabelBeaconConnected;
        private TabControl tabPageSetup;
        private TabPage tabPageBasicSetup;
        private TabPage tabPageSonardyneSetup;
        private TextBox textBoxSonardyneChannelNo;
        private Label label9;
        private TextBox textBoxComboBoxChannelNo;
        private Label label10;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ListView listView1;
        private ColumnHeader Time;
        private ColumnHeader Description;
        private Button buttonClearEvents;
        private ToolStripMenuItem MenuItemComPort;
        private Button buttonSendDTCommand;
        private ComboBox comboBoxChannelNo;
        private ComboBox comboBoxChannelMode;
        private TextBox textBoxChannelNo;
        private Label label6;
        private Label label4;
        private TextBox textBoxDepthTelmetryStatus;
        private TextBox textBoxQuickSetChannelNo;
        private ToolStripMenuItem MenuItemTools;
        private ToolStripMenuItem MenuItemBeaconProgrammer;
        private ToolStripStatusLabel toolStripStatusLabelComPort;
        private ToolStripButton toolStripButtonSaveAsBeaconConfigFile;
        private Label label11;
        private TextBox textBoxDSPRevision;
        private TabPage tabPageIxBlueSetup;
        private GroupBox groupBoxIxBlue;
        private ComboBox comboBoxIxBlueReplyCode;
        private Label label13;
        private ComboBox comboBoxIxBlueTAT;
        private Label label12;
        private Label label14;
        private ToolStripMenuItem featureEnableToolStripMenuItem;
        private ToolStripMenuItem option1ToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem1;
        private ToolStripMenuItem disableToolStripMenuItem1;
        private ToolStripMenuItem option2ToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem2;
        private ToolStripMenuItem disableToolStripMenuItem2;
        private ToolStripMenuItem option3ToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem3;
        private ToolStripMenuItem disableToolStripMenuItem3;
        private ToolStripMenuItem option4ToolStripMenuItem;
        private ToolStripMenuItem enableToolStripMenuItem4;
        private ToolStripMenuItem disableToolStripMenuItem4;
        private TabPage tabPageBatteryCharge;
        private Label label19;
        private Label label17;
        private Label label16;
        private Label label15;
        private TextBox textBoxBatteryChargeMode;
        private TextBox textBoxBatteryTemperature;
        private TextBox textBoxBatteryChargeCurrent;
        private TextBox textBoxBatteryVoltageChargeTab;
        private Label label20;
        private TextBox textBoxBeaconInhibitTime;
        private Label label21;
        private TextBox textBoxBeaconTAT;
        private Panel panelEngineeringModeParameters;
        private Button buttonFactoryModeEnable;
        private ToolStripStatusLabel toolStripStatusLabelFactoryMode;
        private TextBox textBoxVnavID;
        private ToolStripMenuItem multiFireWizardToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelMode;
        private GroupBox groupBoxSigma2;
        private Label label24;
        private Label label23;
        private Label label22;
        private ComboBox comboBoxReply;
        private ComboBox comboBoxInt;
        private ComboBox comboBoxWU;
        private ToolStripButton toolStripButtonMultiFireWizard;
        private ToolStripMenuItem logToolStripMenuItem;

    public BeaconConfig(string [] args)
    {
      char[] delimiters = new char[] { '=' };
      
      InitializeComponent();

            // Command line parameters 
      if (args.Length > 0)
      {
        // Parse command line arguments
        foreach (string argument in args)
        {
          // Arguments are upper-cased before matching, so "/mode" and "/MODE" are treated the
          // same.
          string uArgument = argument.ToUpper();

          if (uArgument.Contains("/MODE"))
          {
            string[] splitString = uArgument.Split(delimiters);
          }
        }
      }

      // First process program directories
      checkProgramDirectories();

      // Set up the default Beacon Configuration System file names
      processSystemConfigFile(systemConfigFileName);

      // Set up Serial port for communications 
      portsCurrent = SerialPort.GetPortNames();

      if (portsCurrent.Length == 0)         // Check COM port is available, otherwise set-up for USB
      {
        currentSerialPort = "N/A";
      }
      else
      {
        // With no port chosen yet, the first name the system reports is tried.
        if ((currentSerialPort == "N/A") && (portsCurrent.Length != 0))
        {
          currentSerialPort = portsCurrent[0];
        }
        // Connection settings are 9600 baud, 8 data bits, no parity and 1 stop bit. If the open
        // fails, the port falls back to "N/A".
        if (!comPortInitialise(currentSerialPort, 9600, 8, Parity.None, StopBits.One))       // First Connection try any COM port found
        {
          currentSerialPort = "N/A";
        }
      }

      // comPortInitialise attaches the handler to each port it creates, so it is detached first
      // rather than attached twice.
      beaconSerialPort.DataReceived -= new SerialDataReceivedEventHandler(beaconSerialPort_DataReceived);
      beaconSerialPort.DataReceived += new SerialDataReceivedEventHandler(beaconSerialPort_DataReceived);

      // RunWorkerAsync throws if the worker is already running, hence the IsBusy check.
      if (!stateMachineWorker.IsBusy)                   // If the worker is ready to go, fire it up
        stateMachineWorker.RunWorkerAsync();

      // Create a queue for modem commands
      commandOutQueue = new Queue<CommandDataType>();

      // Beacon receives this form, so it must be created after the port and queue it may reach are
      // set up.
      this.beacon = new Beacon(this);
    }


        public bool comPortInitialise(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits)
        {
            portOK = false;

            // A port name that is not currently present is not opened, and the method then returns
            // false with portOK cleared.
            if (SerialPort.GetPortNames().Contains(portName))
            {
                if (beaconSerialPort.IsOpen)
                    beaconSerialPort.Close();

                // A new SerialPort object is created for each (re)initialise. The DataReceived
                // handler is attached to that new object here, because a handler on the old object
                // does not carry over.
                beaconSerialPort = new SerialPort(portName);
                beaconSerialPort.DataReceived += new SerialDataReceivedEventHandler(beaconSerialPort_DataReceived);
                // With no read timeout, ReadLine in the handler blocks until a "\r" arrives rather
                // than returning a partial reply.
                beaconSerialPort.ReadTimeout = System.IO.Ports.SerialPort.InfiniteTimeout;
                // Replies end in a carriage return, and ReadLine in the DataReceived handler
                // splits on this.
                beaconSerialPort.NewLine = "\r";
                beaconSerialPort.BaudRate = baudRate;
                beaconSerialPort.DataBits = dataBits;
                beaconSerialPort.Parity = parity;
                beaconSerialPort.StopBits = stopBits;
                // ISO-8859-1 maps every byte 0-255 to the char with the same value. This keeps the
                // characters passed to CRC_Compute equal to the bytes actually sent on the wire.
                beaconSerialPort.Encoding = Encoding.GetEncoding("ISO-8859-1");
                beaconSerialPort.WriteTimeout = 1000;

                try
                {
                    beaconSerialPort.Open();
                    // Anything buffered before the open is discarded, so the first reply parsed
                    // belongs to a command sent on this port.
                    beaconSerialPort.DiscardInBuffer();
                    currentSerialPort = portName;
                    portOK = true;
                    addEvent("Opened Com Port : " + portName, EventType.Tick, EventCategory.Operational);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error opening serial port\n\n" + ex.Message, "Serial Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return portOK;
        }


        public bool comPortClose()
        {
            if (beaconSerialPort.IsOpen)
            {
                // portOK and beaconConnected are cleared only when the port was actually open; the
                // method returns true in every case.
                beaconSerialPort.Close();
                portOK = false;
                beaconConnected = false;
            }

            return true;
        }

        
    /// <summary>
    /// Runs on the serial port's event thread, not the UI thread. Each complete "\r"-terminated
    /// line is handed to processCommandResponse along with the command last sent, and the state
    /// machine is moved on.
    /// </summary>
    private void beaconSerialPort_DataReceived(Object sender, SerialDataReceivedEventArgs e)
    {
      SerialPort port = (SerialPort)sender;

      try
      {
        string valueString;

        // Keeps reading while lines arrive. An empty line ends the loop.
        while ((valueString = port.ReadLine()) != "")
        {
          lastDataReceived = valueString.Trim();         // Copy to global variable for analysis in state machine.
          writeToLogFile(valueString + "\r", false);

          MachineStates nextState = processCommandResponse(lastDataReceived, lastCommandSent);

          // A command with a settle delay does not go straight to its next state. The state is
          // parked in machineStateAfterDelay, and DelayAfterCommand is entered first so the beacon
          // has time to take the new setting.
          if (lastCommandSent.timeDelayAfterCommand != 0)             // All states after the current state will still be in the command out queue to be used by the DelayAfterCommand state
          {                                                         // If the state is not given a value, it will be Undefined 
            machineStateAfterDelay = nextState;
            setMachineState(MachineStates.DelayAfterCommand);
          }
          else
          {
            setMachineState(nextState);
          }
        }
      }
      catch (TimeoutException)
      {
        Invalidate();
      }
      // Could be USB cable disconnect, so set to USBPortError
      catch
      {
        if (USBCommsSelected)
          this.setMachineState(MachineStates.USBPortError);

      }
    }

    private void BeaconConfig_Load(object sender, EventArgs e)
    {
        int i = 0;
        ImageList imageList;
        ResourceManager resources;


        // Fills IxBlueTATs with 20 to 200 inclusive. That is 181 values, which matches the array
        // size, so widening the range means resizing the array.
        for (int j = 20; j <= 200; j++)
        {
            IxBlueTATs[i++] = j;
        }

        // Populate combo box lists and set-up TATs, Sonardyne ACA Addresses etc.
        comboBoxSonardyneTATMultiple.DataSource = SonardyneTATalues;
        comboBoxSonardyneACAHigh.DataSource = SonardyneACAHigh;
        comboBoxSonardyneACALow.DataSource = SonardyneACALow;
        comboBoxIxBlueReplyCode.DataSource = IxBlueReplyIDs;
        comboBoxIxBlueTAT.DataSource = IxBlueTATs;
        
        // Populate channel Mode combox
        populateChannlModeComboBox();

        //  Creates custom image list for icons in list view
        imageList = new ImageList();
        resources = new ResourceManager("Beacon_Configuration_1000_Series.Properties.Resources", this.GetType().Assembly);
        // The order images are added sets their index (0 info, 1 warn, 2 error, 3 tick). Event
        // list items refer to icons by these indexes.
        imageList.Images.Add((Bitmap)resources.GetObject("info"));      //  index #0
        imageList.Images.Add((Bitmap)resources.GetObject("warn"));      //  index #1
        imageList.Images.Add((Bitmap)resources.GetObject("error"));     //  index #2
        imageList.Images.Add((Bitmap)resources.GetObject("tick"));      //  index #3 
        listView1.SmallImageList = imageList;
        listView1.LargeImageList = imageList;

        updateComPortMenu();

        beaconProgrammerPath = this.getBeaconProgrammerPath();

        if(this.engineeringModeActive)
        {
            addEvent("Engineering Mode Active", EventType.Warn, EventCategory.Operational);
        }

        // The state machine only starts its startup sequence once the form and its lists are
        // loaded.
        setMachineState(MachineStates.ProgramLoaded);

        // Log application startup in log text box and in log file.
        this.writeToLogFile("Application Started");
    }

        /////// CRC Routines ////////////

        public static string doCRCInsert(string commandString)
        {
            // Separator char (:) followed by placeholder for the XMODEM CRC
            string strCRC;
            int colonPosn;

            // Locate : preface with search from end of string
            colonPosn = commandString.LastIndexOf(':');

            // The CRC covers every character up to and including the last ':', so the length
            // passed is that colon's index plus one. For "$BN,BV:eee\r" the colon is at index 6,
            // the CRC runs over the 7 characters "$BN,BV:", and the "eee" placeholder is then
            // swapped for the result. "X4" always gives four uppercase hex digits because
            // CRC_Compute masks its result to 16 bits. The command must contain a ':' so that the
            // length passed is at least 1.
            strCRC = CRC_Compute(commandString.ToCharArray(), colonPosn + 1).ToString("X4");
            return commandString.Replace("eee", strCRC);
        }

        /// <summary>
        /// CRC-16 with polynomial 0x1021 and a starting value of 0xFFFF, taken over the first
        /// length characters of buffer and returned in the low 16 bits. The do/while body runs
        /// before the count is tested, so callers must pass a length of at least 1 and no more than
        /// buffer.Length.
        /// </summary>
        public static UInt32 CRC_Compute(char[] buffer, int length)
        {
            char ch;
            Int16 shift = 0; // Shift value
            Int16 k = 0; // Loop value
            UInt32 topBit = 0; // Bit 15 of the 16-bit CRC
            UInt32 polynomial = 0;
            UInt32 mask = 0;
            int bufferPtr = 0;          // Running pointer
            
            // Grab perm vars
            shift = 8;
            polynomial = 0x1021;
            topBit = 0x8000;
            mask = 0xFFFF;
            
            // Init vars
            UInt32 pc_char = 0; // pass var
            UInt32 polyvalue = 0; 
            UInt32 pc_crcnt = 0xFFFF; // Start crc at initial value
            
            // Loop on the number of chars to process
            do  
            {
                // The top byte of the running CRC is XORed with the next character, and the result
                // is moved back into the high byte before the eight polynomial steps.
                polyvalue = pc_crcnt >> shift; // Right shift for x^0bit?
                ch = buffer[bufferPtr]; // Grab byte fom buffer
                pc_char = polyvalue ^ ch; // CCITT XOR with x^0

                pc_char = pc_char << shift;  // Shift back
                // CCITT poly = x^16 + x^12 + x^5 + 1 = 1(0001 0000 0010 0001)
                // Since we are using 32bits for storing the 16bit crc99   
                
                // Do the polyvalue shift 8 times
                for(k = 0; k < shift; k++)    
                {
                    // One bit step: shift left, and if bit 15 was set before the shift, XOR in the
                    // polynomial. Bits pushed above bit 15 are cleared by the mask that follows.
                    pc_char = (pc_char << 1) ^ (((pc_char & topBit) != 0) ? polynomial : 0);  // 0x0000 0001 0000 0000
                }

                // shifts may cause masked the bits out
                pc_char &= mask; // Mask off the 16 bits
                
                // Equalize to one piece
                pc_crcnt = pc_char ^ (pc_crcnt << shift); // ^ make into 1 piece
                // The CRC is held in a 32-bit variable, so it is masked back to 16 bits after
                // every character. Without this, bits left over from the shift would build up and
                // reach the next character's XOR.
                pc_crcnt &= mask; // Mask off the 16 bits

                bufferPtr++;
                length--;
            }while (length != 0);

            return pc_crcnt;
        }

        // Used for changing CH. Command used is $BN,ST,13 equivalant in SRA (SRT ?) is SS 13
        private void doCommandSS(int value)
        {
            // The value is formatted with "0", so it is sent as a whole number with no leading
            // zeros.
            string commandString = "$BN,SS," + value.ToString("0") + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = null;                   // No parameter
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            // SS takes no settle delay, so the next state follows the reply directly.
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = false;                  // This is not a query

            commandOutQueue.Enqueue(commandOut);
        }

        
        // Call Beacon to do a depth test
        public void doCommandDT(string value)
        {
            // Public entry point; never asks for the response to be confirmed.
            doCommandDT(value, false);
        }

        private void doCommandDT(String value, bool confirmResponse)
        {
            string commandString = "$BN,DT," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
                        
            // Depth test mode means any parameter can be issued. This command is manually set
            commandOut.parameterName = "DT";

            commandOut.maxAttempts = 5;
            // A "?" value is a query: no settle delay and up to 5 attempts. A set gets a 1200 ms
            // settle delay and only 2 attempts.
            if (value == "?")
            {
                commandOut.timeDelayAfterCommand = 0;
                commandOut.queryCommand = true;
                commandOut.confirmResponse = false;
            }
            else
            {
                commandOut.parameterValue = value;
                
                commandOut.queryCommand = false;
                // A non-zero delay routes the reply through the DelayAfterCommand state before the
                // next queued command is sent.
                commandOut.timeDelayAfterCommand = 1200;           // Time for Beacon to take parameter after a successful setting 
                commandOut.confirmResponse = confirmResponse;
                commandOut.maxAttempts = 2;
            }

            commandOut.attempt = 0;                           
            commandOut.timeoutInterval = 400;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.strUIMessage = "Depth Mode";

            commandOutQueue.Enqueue(commandOut);
        }

        // Voltage queries are non-standard
        private void doCommandBV()
        {
            string commandString = "$BN,BV:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "BV";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Battery Voltage";

            commandOutQueue.Enqueue(commandOut);
        }

        //  Get's the beacon's firmware revison string
        private void doCommandFW()
        {
            string commandString = "$BN,FW:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "FW";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 400;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            // Unlike the other queries, the firmware reply is marked for confirmation.
            commandOut.confirmResponse = true;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Firmware Revision";

            commandOutQueue.Enqueue(commandOut);
        }

        //  Get's the beacon's firmware revison string
        private void doCommandFW(MachineStates nextState)
        {
            string commandString = "$BN,FW:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "FW";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 400;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = nextState;
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = true;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Firmware Revision";

            commandOutQueue.Enqueue(commandOut);
        }

        //  Get's the beacon's DSP revison string
        private void doCommandFS()
        {
            string commandString = "$BN,FS,?:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "FS";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 400;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "DSP Revision";

            commandOutQueue.Enqueue(commandOut);
        }

        // This method is used by any option button where wakeup mode needs to be changed from Sonardyne to IxBlue mode
        private void doCommandWU()
        {
            // The wake-up change is carried out by reading the model number; the reply decides
            // which mode follows.
            this.doCommandMN();
        }

        // Method used to send command to beacon to set channel
        // Overloaded methods which allow confirmResponse to be set
        // Channel is set to specified value, and then is queried to check OK and get new channel mode in response string 
        private void doCommandCH(String value)
        {
            doCommandCH(value, false);
        }

        public void doCommandCH(String value, bool confirmResponse)
        {
            string commandString = "$BN,CH," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            // Both branches set parameterName to "CH". Only a set records parameterValue and gets
            // the 1000 ms settle delay.
            if (value == "?")
            {
                commandOut.parameterName = "CH";
                commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
                commandOut.confirmResponse = false;
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterName = "CH";
                commandOut.parameterValue = value;

                commandOut.queryCommand = false;
                commandOut.timeDelayAfterCommand = 1000;           // Time for Beacon to take parameter after a successful setting 
                commandOut.confirmResponse = confirmResponse;
            }

            commandOut.attempt = 0;                           
            commandOut.maxAttempts = 5;
            // Channel commands allow 3 s for a reply, much longer than the 300-400 ms used for
            // most commands.
            commandOut.timeoutInterval = 3000;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.strUIMessage = "Channel";

            commandOutQueue.Enqueue(commandOut);
        }

        // Command to get the Model Number and change to MN state (Used to determine type of beacon)
        public void doCommandMN(MachineStates nextState)
        {
            string commandString = "$BN,MN,?:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "MN";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = nextState;
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Model No.";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method to set Extended Turnabround time
        public void doCommandST(String value)
        {
            string commandString = "$BN,ST," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            // ST always gets a 1500 ms settle delay after success, even when the command is only a
            // query.
            if (value == "?")                // Is a parameter query command
            {
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterValue = value;
                commandOut.queryCommand = false;
            }

            commandOut.parameterName = "ST";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 1500;           // Time for Beacon to take parameter after a successful setting 
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.strUIMessage = "Extended Turnaround Time";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method to configure Sigma code for normal , test , or Ping mode
        // User should be depth tested before changing mode
        public void doCommandSC(String value)
        {
            string commandString = "$BN,SC," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            if (value == "?")             // Is a query command, so only a query of parameter is sent
            {
                commandOut.timeDelayAfterCommand = 0;              
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterValue = value;
                commandOut.timeDelayAfterCommand = 1500;              
                commandOut.queryCommand = false;
            }

            commandOut.parameterName = "SC";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            // A 5 s reply timeout is allowed because SC can take a long time to complete.
            commandOut.timeoutInterval = 5000;                 // Timeout period in mS. Depth Test Mode command could take a while  
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.strUIMessage = "Sigma Code";

            commandOutQueue.Enqueue(commandOut);
        }

        // Command to get the Model Number and change to MN state (Used to determine type of beacon)
        private void doCommandMN()
        {
            string commandString = "$BN,MN,?:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "MN";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Model No.";

            commandOutQueue.Enqueue(commandOut);
        }


        // Method to allow setting Model Number 
        private void doCommandMN(String value, bool confirmResponse)
        {
            string commandString = "$BN,MN," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            if (value == "?")
            {
                commandOut.parameterName = "MN";
                commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
                commandOut.confirmResponse = false;
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterName = "MN";
                commandOut.parameterValue = value;

                commandOut.queryCommand = false;
                // Model and serial number sets need only a 100 ms settle delay.
                commandOut.timeDelayAfterCommand = 100;           // Time for Beacon to take parameter after a successful setting 
                commandOut.confirmResponse = confirmResponse;
            }

            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;                           
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.strUIMessage = "Model Number";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method to allow setting Serial No 
        private void doCommandSN(String value, bool confirmResponse)
        {
            string commandString = "$BN,SN," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            if (value == "?")
            {
                commandOut.parameterName = "SN";
                commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
                commandOut.confirmResponse = false;
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterName = "SN";
                commandOut.parameterValue = value;

                commandOut.queryCommand = false;
                commandOut.timeDelayAfterCommand = 100;           // Time for Beacon to take parameter after a successful setting 
                commandOut.confirmResponse = confirmResponse;
            }

            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.strUIMessage = "Serial Number";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method to get the serial number from the beacon using a manual query
        private void doCommandSN()
        {
            string commandString = "$BN,SN,?:eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;
            commandOut.parameterName = "SN";
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting (Not used for SS)
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.confirmResponse = false;
            commandOut.queryCommand = true;
            commandOut.strUIMessage = "Serial No.";

            commandOutQueue.Enqueue(commandOut);
        }



        // Method used to set up IxBlue style parameters
        private void doCommandMS(String value) 
        {
            doCommandMS(value, false);             
        }

        private void doCommandMS(String value, bool confirmResponse)
        {
            string commandString = "$BN,MS," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            if (value == "?")
            {
                commandOut.parameterName = "MS";
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterName = "MS";
                commandOut.parameterValue = value;

                commandOut.queryCommand = false;
            }

            // MS and MT pass confirmResponse through for queries as well, and have no settle delay
            // in either case.
            commandOut.confirmResponse = confirmResponse;            
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting 
             
            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;                           
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;            
            commandOut.strUIMessage = "Sonardyne Acoustic Command Address";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method used to set up Sonardyne Turnround Time parameter
        private void doCommandMT(String value)
        {
            doCommandMT(value, false);
        }

        private void doCommandMT(String value, bool confirmResponse)
        {
            string commandString = "$BN,MT," + value + ":eee\r";
            commandString = doCRCInsert(commandString);
            CommandDataType commandOut = new CommandDataType();

            commandOut.command = commandString;

            if (value == "?")
            {
                commandOut.parameterName = "MT";
                commandOut.queryCommand = true;
            }
            else
            {
                commandOut.parameterName = "MT";
                commandOut.parameterValue = value;

                commandOut.queryCommand = false;
            }

            commandOut.confirmResponse = confirmResponse;
            commandOut.timeDelayAfterCommand = 0;              // Time for Beacon to take parameter after a successful setting 

            commandOut.attempt = 0;
            commandOut.maxAttempts = 5;
            commandOut.timeoutInterval = 300;                  // Timeout period in mS
            commandOut.nextStateOnOK = MachineStates.Idle;                   // No other commands to run after this Idle = to command queue empty
            commandOut.nextStateOnErrr = MachineStates.CommandAborted;
            commandOut.strUIMessage = "Sonardyne Turnaround Time";

            commandOutQueue.Enqueue(commandOut);
        }

        // Method used to set beacon into IxBlue mode
        private void doCommandIBE(String value)
        {
            doCommandIBE(value, false);
        }
    }
}
