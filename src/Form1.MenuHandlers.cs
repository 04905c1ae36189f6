/*
 * Menu and button handlers for the main form. They open modal dialogs, hand them the form's
 * current database, tree, folder lists and license state, and dispose them once ShowDialog
 * returns. UpdateActivationState sets the SoftwareStatus that the export and settings dialogs
 * later read, so it should run before either opens. A set of small helpers wraps folderTreeView
 * and MailList calls so other parts of Form1 can drive the tree and list.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Aspose.Email.Mapi;

namespace NSFtoEMLConverter
{
	public partial class Form1 : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnExportClick(object sender, EventArgs e)
		{
			// With no root node there is nothing to count, and Nodes[0] below would throw.
			if (folderTreeView.Nodes.Count == 0)
			{
				return;
			}
			// Only the first root's children are passed to TotalItems, so other root nodes do not
			// count toward the empty check.
			if (TotalItems(folderTreeView.Nodes[0].Nodes) == 0)
			{
				MessageBox.Show(ResourceStrings.StringTable.GetString(20922), ResourceStrings.StringTable.GetString(12348));
				return;
			}
			ExportToOffice365 exportForm = new ExportToOffice365();
			exportForm.Owner = this;
			if (License != null)
			{
				// A plan matching this table entry forces SoftwareAs to the same status string
				// that UpdateActivationState sets when activation fails, whatever SoftwareStatus
				// currently holds.
				if (License.Plan == ResourceStrings.StringTable.GetString(21028))
				{
					MessageBox.Show(ResourceStrings.StringTable.GetString(21048), ResourceStrings.StringTable.GetString(12348));
					exportForm.SoftwareAs = ResourceStrings.StringTable.GetString(5444);
				}
				else
				{
					exportForm.SoftwareAs = SoftwareStatus;
				}
			}
			else
			{
				exportForm.SoftwareAs = SoftwareStatus;
			}
			exportForm.database = database;
			exportForm.tempPath = attachmentFolder;
			exportForm.treeView = folderTreeView;
			exportForm.defolderlist = DefaultFolders;
			exportForm.sysdefolderlist = SystemFolders;
			exportForm.userdefolderlist = UserFolders;
			exportForm.SERVER = ResourceStrings.StringTable.GetString(21260);
			exportForm.StartPosition = FormStartPosition.CenterScreen;
			// The handler is created once and stored in a field, so later exports attach the same
			// delegate instead of allocating a new one each time.
			if (ExportClosedHandler == null)
			{
                ExportClosedHandler = new FormClosedEventHandler(IgnoreDialogClosed);
			}
            exportForm.FormClosed += ExportClosedHandler;
			exportForm.ShowDialog();
			// A form shown with ShowDialog is hidden, not disposed, on close, so it is released
			// here after the modal call returns.
			exportForm.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSettingsDialog(object sender, EventArgs e)
		{
			FormClosedEventHandler closedHandler = null;
			// settingsForm is captured by the FormClosed delegate below, which clears it once the
			// dialog closes.
			var settingsForm = new SettingsForm();
			settingsForm.Owner = this;
			// Settings are copied in before ShowDialog because the dialog reads them while it is
			// open.
			settingsForm.SetInitialSettings(InitialSettings);
			settingsForm.SetOwnerName(OwnerName);
			settingsForm.SetSoftwareStatus(SoftwareStatus);
			settingsForm.SetLicense(License);
			settingsForm.StartPosition = FormStartPosition.CenterScreen;
			// The delegate clears settingsForm, so the dialog is disposed through this reference.
			SettingsForm shownForm = settingsForm;
			if (closedHandler == null)
			{
				closedHandler = delegate
				{
					settingsForm = null;
				};
			}
			shownForm.FormClosed += closedHandler;
			settingsForm.ShowDialog();
			shownForm.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenWebsite(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(ResourceStrings.StringTable.GetString(15478));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowActivationDialog(object sender, EventArgs e)
		{
			FormClosedEventHandler closedHandler = null;
			ActivationForm activationForm = null;
			// activationForm was just set to null, so this branch always runs.
			if (activationForm == null)
			{
				// The main form stays disabled while the activation dialog is open. The FormClosed
				// delegate turns it back on, so removing that handler would leave the window
				// unusable.
				Enabled = false;
				activationForm = new ActivationForm();
				activationForm.Owner = this;
				activationForm.lc = License;
				activationForm.StartPosition = FormStartPosition.CenterScreen;
				if (closedHandler == null)
				{
					closedHandler = delegate
					{
						activationForm = null;
						Enabled = true;
					};
				}
				activationForm.FormClosed += closedHandler;
				activationForm.ShowDialog();
			}
			// ShowDialog blocks, so the background check starts only after the activation dialog
			// has closed.
			StartBackgroundCheck();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenSupportPage(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(ResourceStrings.StringTable.GetString(15478));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReloadFolders(object sender, EventArgs e)
		{
			// Forwards with null sender and args, so LoadNotesFolders gets no event context here.
			LoadNotesFolders(null, null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunFolderScan(object sender, EventArgs e)
		{
			ShowExportOptions(null, null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExitApplication(object sender, EventArgs e)
		{
			Application.Exit();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyTreeImages()
		{
			folderTreeView.ImageList = FolderImages;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateActivationState()
		{
			// The activation result picks the status string, window title and visibility of the
			// activate menu item together.
			if (software_activation())
			{
				// If an assignment throws, the exception is swallowed, and any values already set
				// in this block remain.
				try
				{
					SoftwareStatus = ResourceStrings.StringTable.GetString(11018);
					Text = ResourceStrings.StringTable.GetString(11030);
					ActivateMenuItem.Visible = false;
				}
				catch (Exception)
				{
				}
			}
			else
			{
				try
				{
					SoftwareStatus = ResourceStrings.StringTable.GetString(5444);
					Text = ResourceStrings.StringTable.GetString(11148);
					ActivateMenuItem.Visible = true;
				}
				catch (Exception)
				{
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BeginTreeUpdate()
		{
			// Must be paired with EndTreeUpdate, or the tree stops repainting.
			folderTreeView.BeginUpdate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EndTreeUpdate()
		{
			folderTreeView.EndUpdate();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableFolderTree()
		{
			folderTreeView.Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReenableFolderTree()
		{
			folderTreeView.Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddMailLinkItem()
		{
			// Adds whatever currentLink holds at call time, so callers must set that field first.
			MailList.AddObject(currentLink);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddMailLinkEntry()
		{
			MailList.AddObject(currentLink);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddMailLinkRow()
		{
			MailList.AddObject(currentLink);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearFolderTree()
        {
            folderTreeView.Nodes.Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void ResumeFolderTree()
		{
			folderTreeView.Enabled = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExpandFolderTree()
		{
			folderTreeView.ExpandAll();
		}
		/// <summary>
		/// Empty handler that only satisfies the FormClosedEventHandler signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void IgnoreFormClosed(object sender, FormClosedEventArgs e)
        {
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void IgnoreExportFormClosed(object sender, FormClosedEventArgs e)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void IgnoreDialogClosed(object sender, FormClosedEventArgs e)
		{
		}
	}
}
