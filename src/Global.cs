using System;

namespace Beacon_Configuration_1000_Series
{
    /// <summary>
    /// Values shared between the main form and the other forms.
    /// </summary>
    public static class Global
    {
        // Set when the SC set reply arrives: the Multi-Fire wizard's commands are done
        public static bool commandsComplete = false;

        // Folder of the Beacon Programmer below Program Files (x86)
        public static string AAEfolder = "\\Contoso Marine\\Beacon Programmer";
    }

    /// <summary>
    /// State of the serial port used before the last USB insertion.
    /// </summary>
    public static class ComPortInfo
    {
        public static string previousPortName;
        public static bool USBActive = false;
    }

    /// <summary>
    /// An item of a combo box bound with ValueMember "Value" and DisplayMember "Text".
    /// </summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(string value, string text)
        {
            Value = value;
            Text = text;
        }

        public string Value { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// An event of the event list.
    /// </summary>
    public class EventItem
    {
        public EventItem(DateTime time, string description, int eventType)
        {
            Time = time;
            Description = description;
            EventType = eventType;
        }

        public DateTime Time { get; private set; }
        public string Description { get; private set; }
        public int EventType { get; private set; }
    }
}
