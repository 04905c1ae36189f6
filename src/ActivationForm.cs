using System;
using System.Drawing;
using System.Windows.Forms;
using Licensing;

namespace NSFtoEMLConverter
{
    /// <summary>Asks for a licence key and sends it to the licence server for activation.</summary>
    public class ActivationForm : Form
    {
        public Lisense lc;
        private readonly TextBox keyTextBox;
        private readonly Button activateButton;
        private readonly Label messageLabel;

        public ActivationForm()
        {
            Text = "Activation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 130);
            Controls.Add(new Label { Text = "Licence key:", Location = new Point(12, 18), AutoSize = true });
            keyTextBox = new TextBox { Name = "keyTextBox", Location = new Point(100, 15), Size = new Size(305, 20) };
            activateButton = new Button { Name = "activateButton", Text = "Activate", Location = new Point(305, 45), Size = new Size(100, 28) };
            activateButton.Click += OnActivateClick;
            messageLabel = new Label { Name = "messageLabel", Location = new Point(12, 80), Size = new Size(395, 40) };
            Controls.AddRange(new Control[] { keyTextBox, activateButton, messageLabel });
            // Pressing Enter anywhere in the dialog clicks Activate, so a pasted key can be sent
            // without reaching for the mouse.
            AcceptButton = activateButton;
        }

        private void OnActivateClick(object sender, EventArgs e)
        {
            string message;
            // Surrounding spaces and line breaks are dropped before the key is sent. On failure
            // the form stays open with the message shown, so the key can be corrected and sent
            // again.
            if (LicenseServer.Activate(keyTextBox.Text.Trim(), out message))
            {
                Close();
                return;
            }
            messageLabel.Text = message;
            MessageBox.Show(message, "Activation");
        }
    }
}
