/*
 * Checks the main window's dialogs: About, the password prompt for engineering mode, the
 * engineering dialog itself and the multi-fire wizard. ShowDialog blocks the test until its dialog
 * closes. Ui.Modal therefore answers each form that appears from a timer on the UI thread, and an
 * answer counts as done once it returns true.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Beacon_Configuration_1000_Series.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Always returns true, so an answer can end with it and count its dialog as handled.
        /// </summary>
        static bool Click(Form dialog, string button)
        {
            ((Button)Ui.Find(dialog, button)).PerformClick();
            return true;
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            var form = Ui.Start();
            try
            {
                string version = null;
                Ui.Modal(() => Ui.Get<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick(), dialog =>
                {
                    version = Ui.Find(dialog, "labelVersion").Text;
                    return Click(dialog, "okButton");
                });
                Assert.Equal("Version " + typeof(BeaconConfig).Assembly.GetName().Version, version);
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        [Fact]
        public void WrongPasswordLeavesEngineeringModeOff()
        {
            var form = Ui.Start();
            try
            {
                bool asked = false, engineeringOpened = false;
                // Ctrl+Alt+E is sent through OnKeyDown by reflection, and the password prompt must
                // appear modally in response.
                Ui.Modal(() => Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Alt | Keys.E)), dialog =>
                {
                    if (dialog is EnterPassword)
                    {
                        asked = true;
                        Ui.Find(dialog, "textBoxPassword").Text = "wrong";
                        return Click(dialog, "buttonOK");
                    }
                    // The "password missing" notice, or an engineering dialog that must not open
                    engineeringOpened |= dialog is EngineeringDialog;
                    dialog.Close();
                    // Any other form handed to this answer is closed and not counted, so the
                    // answer keeps waiting for the password prompt.
                    return false;
                });
                Assert.True(asked);
                Assert.False(engineeringOpened);
                Assert.False(form.engineeringModeActive);
                // The form's password field must not have become the encrypted form of the wrong
                // entry.
                Assert.NotEqual(Ui.Get<string>(form, "password"), Encryption.doEncrypt("wrong"));
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        [Fact]
        public void EngineeringDialogTurnsEngineeringModeOnAndOff()
        {
            var form = Ui.Start();
            try
            {
                // The same window is switched on and then off, so the off pass starts from the
                // mode that the on pass set.
                foreach (bool on in new[] { true, false })
                {
                    Ui.Modal(() => new EngineeringDialog(form).ShowDialog(form), dialog =>
                    {
                        ((CheckBox)Ui.Find(dialog, "checkBoxEngineeringMode")).Checked = on;
                        return Click(dialog, "buttonOK");
                    });
                    Assert.Equal(on, form.engineeringModeActive);
                    Assert.True(Ui.HasEvent(form, on ? "Engineering Mode Enabled" : "Engineering Mode Disabled"));
                }
            }
            finally
            {
                Ui.Stop(form);
            }
        }

        [Fact]
        public void MultiFireWizardProgramsASigma2Beacon()
        {
            Ui.WithBeacon("--model 1100D", (form, beacon) =>
            {
                Ui.Get<ToolStripMenuItem>(form, "multiFireWizardToolStripMenuItem").PerformClick();
                // The wizard opens modeless, so it is found among the open forms rather than
                // through Ui.Modal, and it is closed by hand at the end.
                var wizard = Application.OpenForms.OfType<MultifireConfig>().Single();
                Ui.ChoosePort(form, beacon.Port);
                var program = (Button)Ui.Find(wizard, "buttonProgram");
                Assert.True(Ui.Until(() => program.Enabled));

                Ui.Find(wizard, "textBoxTAT").Text = "120";
                Ui.Find(wizard, "textBoxSigmaCode").Text = "21003";
                program.PerformClick();
                // Terminate is enabled straight after the click while programming runs, and
                // disabled again once the status reports the beacon as programmed.
                Assert.True(Ui.Find(wizard, "buttonTerminate").Enabled);

                Assert.True(Ui.Until(() => Ui.Find(wizard, "labelStatus").Text.Contains("programmed")));
                Assert.False(Ui.Find(wizard, "buttonTerminate").Enabled);
                Assert.True(beacon.Holds("ST", "120"));
                Assert.True(beacon.Holds("SC", "21003"));
                // The TAT typed into the wizard is also kept on the main form as TATx.
                Assert.Equal(120, form.TATx);
                wizard.Close();
            });
        }
    }
}
