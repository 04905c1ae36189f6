using System;
using System.Drawing;
using System.Windows.Forms;
namespace NSFtoEMLConverter
{
    /// <summary>The settings dialog: shows the owner, the software status and the licence plan it is given.</summary>
    public class SettingsForm : Form
    {
        private readonly Label ownerLabel;
        private readonly Label statusLabel;
        private readonly Label planLabel;

        public SettingsForm()
        {
            Text = "Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 140);
            ownerLabel = new Label { Name = "ownerLabel", Location = new Point(12, 15), Size = new Size(336, 20) };
            statusLabel = new Label { Name = "statusLabel", Location = new Point(12, 40), Size = new Size(336, 20) };
            planLabel = new Label { Name = "planLabel", Location = new Point(12, 65), Size = new Size(336, 20) };
            Button okButton = new Button { Text = "OK", Location = new Point(268, 100), Size = new Size(80, 28) };
            okButton.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { ownerLabel, statusLabel, planLabel, okButton });
            AcceptButton = okButton;
            SetOwnerName(null);
            SetSoftwareStatus(null);
            SetLicense(null);
        }

        public void SetInitialSettings(InitSetting settings)
        {
        }

        public void SetOwnerName(string ownerName)
        {
            ownerLabel.Text = "Owner: " + ownerName;
        }

        public void SetSoftwareStatus(string status)
        {
            statusLabel.Text = "Status: " + status;
        }

        public void SetLicense(Lisense license)
        {
            planLabel.Text = "Plan: " + (license == null ? "none" : license.Plan);
        }
    }
}
