/*
 * Tests the options, update check, registration, help, about and nag jobs. Answers copy dialog
 * texts or controls while the form is open, and registry settings, messages and the license state
 * are checked after the press.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ELRITRA.Tests
{
    public class HelpOptionsTests
    {
        static string Texts(Form f)
        {
            // Joins the form's top-level control texts with "|" so one Contains check can search
            // all its labels.
            return string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text));
        }

        [Fact]
        public void OptionsWritesBackOnOkUnregisteredCountFixedAt3()
        {
            Harness.Start();
            // Preset to 20 so the test shows an unregistered OK writes 3 back.
            ELRITRA_Registry.SetELRITRARegistry("StencilMRU", "StencilMRUMaxCount", "20");
            NumericUpDown upDown = null;
            Harness.Answer("OptionsForm", f =>
            {
                upDown = (NumericUpDown)f.Controls["StencilMRUUpDown"];
                Harness.Set(f, "CopyPastePopupCheckBox", true);
                Harness.Set(f, "StencilMRUCheckBox", false);
                Harness.Click(f, "OKButton");
            });
            Harness.Press("OptionsMenuButton");
            // upDown keeps the form's control after it closes, so its final value and enabled
            // state can still be read.
            Assert.Equal(3m, upDown.Value);
            Assert.False(upDown.Enabled);
            Assert.Equal("True", ELRITRA_Registry.GetELRITRARegistry("Misc", "CopyPastePopup", ""));
            Assert.Equal("False", ELRITRA_Registry.GetELRITRARegistry("StencilMRU", "StencilMRUenabled", ""));
            Assert.Equal("3", ELRITRA_Registry.GetELRITRARegistry("StencilMRU", "StencilMRUMaxCount", ""));
        }

        [Fact]
        public void CheckForUpdatesSaysAvailableOrCouldNotCheck()
        {
            Harness.Start();
            string text = null, file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // A version one build above 3.11.29105.0, so the check must report it as available.
            // The file is reached through the file URI stored as UpdatePath.
            File.WriteAllText(file, "3.11.29106.0\n");
            ELRITRA_Registry.SetELRITRARegistry("UpdatePath", "UpdatePath", new System.Uri(file).AbsoluteUri);
            Harness.Answer("UpdateForm", f => { text = Texts(f); Harness.Click(f, "OKButton"); });
            Harness.Press("CheckForUpdatesMenuButton");
            Assert.Contains("3.11.29105.0", text);
            Assert.Contains("Version 3.11.29106.0 is available", text);
            // With the file gone, the second check cannot read a version.
            File.Delete(file);
            Harness.Answer("UpdateForm", f => { text = Texts(f); Harness.Click(f, "OKButton"); });
            Harness.Press("CheckForUpdatesMenuButton");
            Assert.Contains("Could not check for updates", text);
        }

        [Fact]
        public void EnterRegistrationKeyRefusesEmptyAndWrongKey()
        {
            Harness.Start();
            // One answer makes both attempts in the same dialog: first with the key empty, then
            // with a wrong key, then it cancels. Each refusal shows one message box.
            Harness.Answer("EnterRegistrationKeyDialog", f =>
            {
                Harness.Click(f, "OKButton");
                Harness.Set(f, "KeyTextBox", "AAAA.BBBB");
                Harness.Click(f, "OKButton");
                Harness.Click(f, "CancelButton1");
            });
            Harness.Press("EnterRegistrationKeyMenuButton");
            Assert.Equal(new[] { "License key is empty", "Invalid registration key" }, Harness.Messages);
            // After both refusals no key is stored and the license stays invalid.
            Assert.Equal("", ELRITRA_Registry.GetELRITRALicenseKey());
            Assert.False(Globals.ThisAddIn.LicenseInfo.IsValid);
        }

        [Fact]
        public void HelpStartsTheHelpPath()
        {
            Harness.Start();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "help.sh"), ran = Path.Combine(dir, "ran");
            // The help path is a shell script that creates a marker file, so starting it as a
            // process can be observed. chmod makes the script runnable.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + ran + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            ELRITRA_Registry.SetELRITRARegistry("HelpPath", "HelpPath", script);
            Harness.Press("HelpMenuButton");
            // Polls for up to 50 × 100 ms, which is 5 s, because the started process runs on its
            // own.
            for (int i = 0; i < 50 && !File.Exists(ran); i++) Thread.Sleep(100);
            Assert.True(File.Exists(ran));
        }

        [Fact]
        public void AboutShowsVersionAndUnregistered()
        {
            Harness.Start();
            string text = null;
            Harness.Answer("FormAbout", f => { text = Texts(f); Harness.Click(f, "OKButton"); });
            Harness.Press("AboutMenuButton");
            Assert.Contains("3.11.29105.0", text);
            Assert.Contains("unregistered", text);
        }

        [Fact]
        public void NagDialogFromTenthCountedUse()
        {
            Harness.Start();
            int nags = 0;
            Harness.Answer("NagDialog", f => { nags++; Harness.Click(f, "CloseButton"); });
            // Nine counted uses show no nag, and the tenth use shows exactly one.
            for (int i = 0; i < 9; i++) Harness.Press("ClearUndoDataMenuButton");
            Assert.Equal(0, nags);
            Harness.Press("ClearUndoDataMenuButton");
            Assert.Equal(1, nags);
        }
    }
}
