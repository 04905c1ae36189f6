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
		private void OnExportClick(object o, EventArgs @as)
		{
			// With no tree loaded there is nothing to export, so the click does nothing.
			if (folderTreeView.Nodes.Count == 0)
			{
				return;
			}
			// The export needs at least one entry under the first root node; an empty count shows
			// a message and stops before the dialog is built.
			if (TotalItems(folderTreeView.Nodes[0].Nodes) == 0)
			{
				MessageBox.Show(ResourceStrings.StringTable.BhcqU5bufY(20922), ResourceStrings.StringTable.BhcqU5bufY(12348));
				return;
			}
			ExportToOffice365 by = new ExportToOffice365();
			by.Owner = this;
			// With no licence, or a licence whose plan differs from the one checked here, the
			// dialog runs under the current SoftwareStatus; the matching plan shows a message
			// first and then runs with a different status string.
			if (License != null)
			{
				if (License.Plan == ResourceStrings.StringTable.BhcqU5bufY(21028))
				{
					MessageBox.Show(ResourceStrings.StringTable.BhcqU5bufY(21048), ResourceStrings.StringTable.BhcqU5bufY(12348));
					by.SoftwareAs = ResourceStrings.StringTable.BhcqU5bufY(5444);
				}
				else
				{
					by.SoftwareAs = SoftwareStatus;
				}
			}
			else
			{
				by.SoftwareAs = SoftwareStatus;
			}
			by.database = database;
			by.tempPath = attachmentFolder;
			by.treeView = folderTreeView;
			by.defolderlist = DefaultFolders;
			by.sysdefolderlist = SystemFolders;
			by.userdefolderlist = UserFolders;
			by.SERVER = ResourceStrings.StringTable.BhcqU5bufY(21260);
			by.StartPosition = FormStartPosition.CenterScreen;
			ExportToOffice365 exportToOffice365 = by;
			// The handler is created once and cached in ExportClosedHandler, so each later export
			// reuses the same delegate instance.
			if (ExportClosedHandler == null)
			{
                ExportClosedHandler = new FormClosedEventHandler(IgnoreDialogClosed);
			}
            exportToOffice365.FormClosed += ExportClosedHandler;
			by.ShowDialog();
			by.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowSettingsDialog(object o, EventArgs @as)
		{
			FormClosedEventHandler by = null;
			// abForm is captured by the FormClosed delegate below, which clears it once the dialog
			// closes.
			var abForm = new ebVnV5oH1Cvx0v0bl2.gvJmKpyoBqnCMHqLA1();
			abForm.Owner = this;
			// The settings dialog gets the start-up settings, owner name, status and licence
			// before it is shown, so it opens with current values.
			abForm.pLUEo81596(InitialSettings);
			abForm.pOHE3Z6kaJ(OwnerName);
			abForm.iwsEDUxRO7(SoftwareStatus);
			abForm.QHQEcAahYU(License);
			abForm.StartPosition = FormStartPosition.CenterScreen;
			ebVnV5oH1Cvx0v0bl2.gvJmKpyoBqnCMHqLA1 gvJmKpyoBqnCMHqLA = abForm;
			if (by == null)
			{
				by = delegate
				{
					abForm = null;
				};
			}
			gvJmKpyoBqnCMHqLA.FormClosed += by;
			abForm.ShowDialog();
			gvJmKpyoBqnCMHqLA.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenWebsite(object o, EventArgs @as)
		{
			// OpenSupportPage opens the same resource string, so both menu items lead to one page.
			System.Diagnostics.Process.Start(ResourceStrings.StringTable.BhcqU5bufY(15478));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowActivationDialog(object o, EventArgs @as)
		{
			FormClosedEventHandler by = null;
			ActivationForm abForm = null;
			// abForm was just set to null, so this branch always runs.
			if (abForm == null)
			{
				// The main window stays disabled while the activation dialog is open; the close
				// handler re-enables it, so the two must stay paired.
				Enabled = false;
				abForm = new ActivationForm();
				abForm.Owner = this;
				abForm.lc = License;
				abForm.StartPosition = FormStartPosition.CenterScreen;
				ActivationForm actFrm = abForm;
				if (by == null)
				{
					by = delegate
					{
						abForm = null;
						Enabled = true;
					};
				}
				actFrm.FormClosed += by;
				abForm.ShowDialog();
			}
			// Runs after the modal dialog returns, so the background check sees whatever the
			// activation dialog changed.
			StartBackgroundCheck();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenSupportPage(object o, EventArgs @as)
		{
			System.Diagnostics.Process.Start(ResourceStrings.StringTable.BhcqU5bufY(15478));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReloadFolders(object o, EventArgs @as)
		{
			// Passing nulls lets the event handler be reused as a plain method call.
			LoadNotesFolders(null, null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunFolderScan(object o, EventArgs @as)
		{
			ShowExportOptions(null, null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExitApplication(object o, EventArgs @as)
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
			// Both branches set the status, title and activate menu item together, and any
			// exception while doing so is swallowed.
			if (software_activation())
			{
				try
				{
					SoftwareStatus = ResourceStrings.StringTable.BhcqU5bufY(11018);
					Text = ResourceStrings.StringTable.BhcqU5bufY(11030);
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
					SoftwareStatus = ResourceStrings.StringTable.BhcqU5bufY(5444);
					Text = ResourceStrings.StringTable.BhcqU5bufY(11148);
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
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void IgnoreFormClosed(object o, FormClosedEventArgs @as)
        {
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        private static void IgnoreExportFormClosed(object o, FormClosedEventArgs @as)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void IgnoreDialogClosed(object o, FormClosedEventArgs @as)
		{
		}
	}
}
