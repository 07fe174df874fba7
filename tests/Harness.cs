using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The form and the stand-ins share statics (USBInserted, the watcher, Global): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beacon_Configuration_1000_Series.Tests
{
    /// <summary>
    /// Drives the main window as Program creates it, pumping its messages while a test waits.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static BeaconConfig Start()
        {
            // The program reads ChannelData.dat from the folder it is started in
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var form = new BeaconConfig(new string[0]);
            form.Show();
            // A modal dialog that no test answers would wait for ever: close it after 5 to 10 s
            var seen = new List<Form>();
            var watchdog = new System.Windows.Forms.Timer { Interval = 5000 };
            watchdog.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                foreach (Form dialog in open.Intersect(seen))
                    dialog.Close();
                seen = open;
            };
            form.FormClosed += (s, e) => watchdog.Dispose();
            watchdog.Start();
            Assert.True(Until(() => form.machineState != BeaconConfig.MachineStates.ProgramLoaded));
            return form;
        }

        public static void Stop(BeaconConfig form)
        {
            // The worker never ends: leave it in the state that does nothing, with no port
            form.comPortClose();
            form.currentSerialPort = "N/A";
            for (int i = 0; i < 5; i++)
            {
                form.machineState = BeaconConfig.MachineStates.Undefined;
                Until(() => false, 0.05);
            }
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Runs a test on the started window with a beacon stand-in of its own.
        /// </summary>
        public static void WithBeacon(string standIn, Action<BeaconConfig, StandIn> test)
        {
            var form = Start();
            try
            {
                using (var beacon = new StandIn(standIn))
                    test(form, beacon);
            }
            finally
            {
                Stop(form);
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds; false when it did not hold in time.
        /// </summary>
        public static bool Until(Func<bool> condition, double seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        public static string[] Events(BeaconConfig form)
        {
            return Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        public static bool HasEvent(BeaconConfig form, string text)
        {
            return Until(() => Events(form).Any(e => e.Contains(text)));
        }

        /// <summary>
        /// Runs open, which shows modal forms, and hands each form that appears meanwhile to the
        /// answers in turn, on the UI thread; an answer returns true once it has dealt with its form.
        /// </summary>
        public static void Modal(Action open, params Func<Form, bool>[] answers)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            int answered = 0;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList())
                {
                    if (answered < answers.Length && f.Visible && answers[answered](f))
                        answered++;
                }
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Stop();
            }
            Assert.True(answered == answers.Length, "a dialog did not appear");
        }

        /// <summary>
        /// Answers a file dialog with the path.
        /// </summary>
        public static Func<Form, bool> FileDialog(string path)
        {
            return dialog =>
            {
                var name = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*."));
                if (name == null)
                    return false;
                name.Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Answers a message box with its default button, keeping its caption.
        /// </summary>
        public static Func<Form, bool> MessageBox(Action<string> caption)
        {
            return dialog =>
            {
                if (!dialog.GetType().FullName.Contains("MessageBox"))
                    return false;
                caption(dialog.Text);
                ((Button)dialog.AcceptButton).PerformClick();
                return true;
            };
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Chooses the port in Tools > Com Port.
        /// </summary>
        public static void ChoosePort(BeaconConfig form, string port)
        {
            var menu = Get<ToolStripMenuItem>(form, "MenuItemComPort");
            Assert.True(Until(() =>
            {
                Call(form, "updateComPortMenu");
                return menu.DropDownItems.ContainsKey(port);
            }));
            menu.DropDownItems[port].PerformClick();
        }

        /// <summary>
        /// Chooses the stand-in's port and waits until the beacon is read and the queue is empty.
        /// </summary>
        public static void Connect(BeaconConfig form, StandIn beacon)
        {
            ChoosePort(form, beacon.Port);
            Assert.True(Until(() => form.beaconReady && Idle(form)), "the beacon did not connect");
        }

        public static bool Idle(BeaconConfig form)
        {
            return Get<System.Collections.ICollection>(form, "commandOutQueue").Count == 0 && form.machineState == BeaconConfig.MachineStates.Idle;
        }

        /// <summary>
        /// Picks an item of a combo box as a user does: focus, then the choice.
        /// </summary>
        public static void Pick(BeaconConfig form, string comboBox, string item)
        {
            var box = Get<ComboBox>(form, comboBox);
            Assert.True(Until(() => box.Enabled && box.Visible && box.Focus()), comboBox + " can't take the focus");
            int index = box.FindStringExact(item);
            Assert.True(index >= 0, item + " is not in " + comboBox);
            box.SelectedIndex = index;
            Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        public static string Text(BeaconConfig form, string control)
        {
            var item = Get<object>(form, control);
            return item is ToolStripItem ? ((ToolStripItem)item).Text : ((Control)item).Text;
        }
    }

    /// <summary>
    /// The beacon stand-in (stubs/beacon.py) on a /dev/ttyUSB of its own.
    /// </summary>
    class StandIn : IDisposable
    {
        static int next = 40;
        readonly Process process;
        readonly string stateFile;
        public readonly string Port;

        public StandIn(string arguments = "", int n = 0)
        {
            n = n == 0 ? next++ : n;
            Port = "/dev/ttyUSB" + n;
            stateFile = Path.Combine(Path.GetTempPath(), "beacon" + n + ".state");
            File.Delete(stateFile);
            process = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beacon.py") + "\" " + n + " --state " + stateFile + " " + arguments)
            { UseShellExecute = false });
            Assert.True(Ui.Until(() => File.Exists(stateFile) && File.Exists(Port), 30), "the stand-in did not start");
        }

        public Dictionary<string, string> State()
        {
            try
            {
                return File.ReadAllLines(stateFile).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
            }
            catch (IOException)
            {
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Waits, pumping the form's messages, until the stand-in holds the value.
        /// </summary>
        public bool Holds(string name, string value)
        {
            return Ui.Until(() => { string v; return State().TryGetValue(name, out v) && v == value; });
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                process.WaitForExit(10000);
            }
            Ui.Until(() => !File.Exists(Port), 10);
        }
    }
}
