using System;
using System.Drawing;
using System.Windows.Forms;
using NSFtoEMLConverter;

namespace ebVnV5oH1Cvx0v0bl2
{
    /// <summary>The settings dialog: shows the owner, the software status and the licence plan it is given.</summary>
    public class gvJmKpyoBqnCMHqLA1 : Form
    {
        private readonly Label ownerLabel;
        private readonly Label statusLabel;
        private readonly Label planLabel;

        public gvJmKpyoBqnCMHqLA1()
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
            pOHE3Z6kaJ(null);
            iwsEDUxRO7(null);
            QHQEcAahYU(null);
        }

        public void pLUEo81596(InitSetting settings)
        {
        }

        public void pOHE3Z6kaJ(string ownerName)
        {
            ownerLabel.Text = "Owner: " + ownerName;
        }

        public void iwsEDUxRO7(string status)
        {
            statusLabel.Text = "Status: " + status;
        }

        public void QHQEcAahYU(Lisense license)
        {
            planLabel.Text = "Plan: " + (license == null ? "none" : license.Plan);
        }
    }
}
