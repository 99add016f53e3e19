/*
 * Tests three WinForms forms by showing each one and reaching its controls by name: PasswordForm
 * accepts only the right password, FormAttend takes text set from another thread, and
 * FormInstallation shows the text passed to SetLib.
 */
using System.Threading;
using System.Windows.Forms;
using SynTools;
using Xunit;

namespace SynTools.Tests
{
    [Collection("SynTools")]
    public class FormsTests
    {
        [Fact]
        public void PasswordFormAcceptsOnlyThePassword()
        {
            // When built with true, Ok is accepted with the password box left empty.
            using (PasswordForm chezNous = new PasswordForm(true))
            {
                chezNous.Show();
                ((Button)chezNous.Controls["m_bt_Ok"]).PerformClick();
                Assert.Equal(DialogResult.OK, chezNous.DialogResult);
            }
            using (PasswordForm ailleurs = new PasswordForm(false))
            {
                ailleurs.Show();
                ailleurs.Controls["m_tb_mdp"].Text = "faux";
                ((Button)ailleurs.Controls["m_bt_Ok"]).PerformClick();
                // A wrong password leaves DialogResult at None, so the form is not closed.
                Assert.Equal(DialogResult.None, ailleurs.DialogResult);
            }
        }

        [Fact]
        public void FormAttendTakesTextFromAnotherThread()
        {
            using (FormAttend attente = new FormAttend("début"))
            {
                attente.Show();
                Thread autre = new Thread(() => attente.SetTexteT("depuis un autre fil"));
                autre.Start();
                // The UI thread keeps pumping messages while the other thread runs, so any update
                // it posts to the form gets processed, and it pumps once more afterwards in case
                // one was posted last.
                while (autre.IsAlive)
                    Application.DoEvents();
                Application.DoEvents();

                Assert.Equal("depuis un autre fil", attente.Controls["LIB_Text"].Text);
            }
        }

        [Fact]
        public void FormInstallationSetLibUpdatesTheLabel()
        {
            using (FormInstallation installation = new FormInstallation())
            {
                installation.Show();
                installation.SetLib("installation en cours");

                Assert.Equal("installation en cours", installation.Controls["LIB_Text"].Text);
            }
        }
    }
}
