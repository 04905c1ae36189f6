using System.Linq;
using System.Windows.Forms;
using Licensing;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class ActivationTests
    {
        [Theory]
        [InlineData("")]
        [InlineData("ABCD-1234-EFGH-5678")]
        public void ActivationIsRefusedAndTheProgramStaysInTrial(string key)
        {
            Form1 form = Ui.OpenMainWindow();
            try
            {
                using (DialogAnswerer answerer = new DialogAnswerer())
                {
                    int step = 0;
                    bool disabledWhileOpen = false;
                    answerer.OnOtherForm = dialog =>
                    {
                        if (!(dialog is ActivationForm))
                        {
                            return;
                        }
                        if (step == 0)
                        {
                            step = 1;
                            disabledWhileOpen = !form.Enabled;
                            Ui.Descendants(dialog).OfType<TextBox>().Single().Text = key;
                            Button activate = Ui.Descendants(dialog).OfType<Button>().Single(b => b.Text == "Activate");
                            dialog.BeginInvoke(new MethodInvoker(activate.PerformClick));
                        }
                        else if (step == 1 && answerer.Messages.Count > 0)
                        {
                            step = 2;
                            dialog.Close();
                        }
                    };
                    Ui.Get<ToolStripButton>(form, "activateButton").PerformClick();
                    Assert.Equal(new[] { LicenseServer.Refusal }, answerer.Messages);
                    Assert.True(disabledWhileOpen);
                }
                Ui.Pump(300);
                Assert.True(form.Enabled);
                Assert.Equal("[11148]", form.Text);
                Assert.Equal("[5444]", Ui.Get<string>(form, "SoftwareStatus"));
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "ActivateMenuItem").Available);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void SettingsShowTheStatusAndPlanTheProgramHands()
        {
            Form1 form = Ui.OpenMainWindow();
            try
            {
                form.License = new Lisense { Plan = "Home" };
                string[] shown = null;
                using (DialogAnswerer answerer = new DialogAnswerer())
                {
                    answerer.OnOtherForm = dialog =>
                    {
                        if (dialog is SettingsForm && shown == null)
                        {
                            shown = Ui.Descendants(dialog).OfType<Label>().Select(l => l.Text).ToArray();
                            dialog.Close();
                        }
                    };
                    Ui.Get<ToolStripMenuItem>(form, "settingsMenuItem").PerformClick();
                }
                Assert.Equal(new[] { "Owner: ", "Status: [5444]", "Plan: Home" }, shown);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
