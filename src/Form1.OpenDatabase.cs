/*
 * Lets the user pick an NSF file, opens it through a Domino NotesSession, sorts the database's
 * views into three folder lists and draws them as a tree, then hands that state to the export
 * dialogs. LoadNotesFolders fills the shared fields currentPath, notesSession, database,
 * DefaultFolders, UserFolders and SystemFolders, with currentFolder as the working entry.
 * IsSystemFolder decides which view names are left out. ShowExportOptions and ShowOffice365Export
 * read those fields and the tree, and return early until a file has put a root node in the tree.
 * ShowActivation runs the license dialog and then starts the background check.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using Domino;
using Microsoft.Win32;
using System.Management;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Diagnostics;




namespace NSFtoEMLConverter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when the lowercased name contains any listed fragment, so the match is a
        /// case-insensitive substring test and not an exact one. For example "Projects\Design
        /// Notes" returns true through "design", "Old Trash Items" through "trash", and a plain
        /// "Outbox" through "outbox". A plain "Inbox" matches none of the fragments and stays
        /// false. Branches are tested in order and the first hit wins, though each one gives the
        /// same result. A null name throws on ToLower; LoadNotesFolders calls this inside a try, so
        /// that error is shown and the view is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSystemFolder(string folderName)
        {
            // Stays false when no fragment matches, and such names are then listed by
            // LoadNotesFolders.
            bool returnvalue = false;
            if (folderName.ToLower().Contains("translation"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("$faxadmin"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"( $phonebook )"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("view the phonebook"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(people)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(people by group)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"($donotmaintaintthisview)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("(local address book)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("by category"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("local_actions"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"($$controltemplate)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(results view)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("urls and references"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("$legacy"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("by subject"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("categories"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("view subfolders"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("bookmarks"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(c...older)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"trash"))
            {
                returnvalue = true;
            }

            else if (folderName.ToLower().Contains(".pst"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(".xml"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("design"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("others"))
            {
                returnvalue = true;
            }

            else if (folderName.ToLower().Contains(@"(created by form)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("($templates)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"folders and views"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("shared folders/stationery"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("personal stationery"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"to do categories"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"trash(discovered items)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"outbox"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(calendar categories)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(trash)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(received folders)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(by location)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(by type)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(all)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(by type)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(by category)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(name)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(mail categories)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(people_groups (by category))"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"large types (by location)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"by type"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("$servers"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(inbox)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("($events4-r5)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(assigned to me)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(by department)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(calendar views)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(discussion threads"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"($formulas)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains("$users"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"($alternaterules)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(discardedsends)"))
            {
                returnvalue = true;
            }
            else if (folderName.ToLower().Contains(@"(sent to)"))
            {
                returnvalue = true;
            }
            // True means the caller drops the view: it joins no folder list and gets no tree node.
            return returnvalue;
        }

        /// <summary>
        /// Runs the whole load on the calling thread: file dialog, Notes session, view scan,
        /// sorting into three lists, then tree building. The form is disabled from the end of the
        /// open step until the tree is built. Every path that disables it either re-enables it or
        /// returns through the open-failure catch, where it was never disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]//Open the file  
        private void LoadNotesFolders(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = @"c:\";
            fileDialog.Filter = "NSF Files (*.NSF)| *.NSF";
            fileDialog.RestoreDirectory = false;
            fileDialog.ShowHelp = true;
            // checkDesign keeps the empty string it starts with through this method and is what
            // gets written to listOfFolders.txt.
            string checkDesign = "";

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Kept in a field so the database opened below and the root node name come from
                // the same chosen file.
                currentPath = fileDialog.FileName;

                // Clearing first means a second load replaces the previous tree rather than adding
                // a second root.
                folderTreeView.Invoke((MethodInvoker)delegate
                {
                    folderTreeView.Nodes.Clear();
                });

                folderTreeView.Invoke((MethodInvoker)delegate
                {
                    // This root becomes Nodes[0], whose children the export handlers pass to
                    // TotalItems.
                    folderTreeView.Nodes.Add(Path.GetFileName(currentPath));
                });


                try
                {
                    // If opening fails below, the handler returns with these lists still null
                    // while the tree holds only the new root.
                    DefaultFolders = null;
                    SystemFolders = null;
                    UserFolders = null;

                    try
                    {
                        // The empty catch absorbs anything thrown while checking or stopping the
                        // thread, so the open goes on either way.
                        if (loadThread.IsAlive && loadThread != null)
                        {
                            // A listing of the earlier file that still runs is stopped; its own
                            // handler then enables the tree again.
                            loadThread.Abort();
                        }
                    }
                    catch
                    { }
                    notesSession = new NotesSession();
                    notesSession.Initialize("");
                    // With ConvertMime false, Domino leaves MIME items as MIME instead of
                    // converting them to rich text when documents are read later.
                    notesSession.ConvertMime = false;
                    database = notesSession.GetDatabase("", currentPath, false);
                    // New lists are made only after the database call returns, so they reflect
                    // this file alone.
                    DefaultFolders = new ListOfFolder();
                    SystemFolders = new ListOfFolder();
                    UserFolders = new ListOfFolder();
                    statusLabel.Text = "Counting Total Items...";
                    // Disabled here and re-enabled either in the null-database branch or at the
                    // end of the tree build.
                    this.Enabled = false;
                }
                catch (Exception ex)
                {
                    // Any failure from session start-up or the database open ends the load here,
                    // before the form is disabled.
                    MessageBox.Show(ex.Message);
                    return;
                }
               
                if (database != null)
                {
                    // Views comes back as a COM variant and is cast to an object array so each
                    // entry can be tested as a NotesView.
                    Object[] views = database.Views as Object[];

                    // The counter counts up to 99 and wraps: view 99 shows 99, view 100 sets 0,
                    // view 101 shows 1, so it shows activity rather than a true percentage.
                    int cntStatus = 0;
                    foreach (Object item in views)
                    {
                        cntStatus++;
                        if (cntStatus > 99)
                        {
                            cntStatus = 0;
                        }
                        this.progressBar.Value = cntStatus;
                        try
                        {
                            // A non-view entry gives null here; the next line then throws, the
                            // catch below reports it, and the loop moves on.
                            NotesView view = item as NotesView;
                            String name = view.Name;

                            // A fresh entry per view, because the same object is stored in a list
                            // and must not be reused by the next view.
                            currentFolder = new FolderList();
                            Object alias = view.Aliases;
                            currentFolder.foldername = view.Name;

                            // The view's entry count is stored with the folder so the export side
                            // has an item count without reopening the view.
                            currentFolder.record = view.EntryCount;
                            // Views the filter matches are dropped here and appear in no list and
                            // no tree node.
                            if (!IsSystemFolder(name))
                            {


                                // Names holding a backslash followed by "(" go through this
                                // branch. A listed well-known name gets a leading "\" and goes to
                                // DefaultFolders. Any other name gets a "\Mail\" prefix and goes to
                                // UserFolders.
                                if (name.Contains(@"\("))
                                {
                                    
                                    if (name == "Inbox" || name == "Drafts" || name == "Journal" || name == "Sent" || name == "Calendar" || name == "Contacts" || name == "Notes" || name == "Tasks" || name == "Junk E-mail" || name == "Deleted Items" || name == "Conversation History" || name == "Archive")
                                    {
                                        name = @"\" + name;
                                        currentFolder.folderpath = name;
                                        currentFolder.type = "SYSTEM DEFINED FOLDER";
                                        DefaultFolders.Add(currentFolder);
                                        
                                    }
                                    else
                                    {
                                        currentFolder.type = "USER DEFINED FOLDER";
                                        name = @"\Mail\" + name;
                                        currentFolder.folderpath = name;
                                        UserFolders.Add(currentFolder);

                                    }
                                }
                                else if (name == "Inbox" || name == "Drafts" || name == "Journal" || name == "Sent" || name == "Calendar" || name == "Contacts" || name == "Notes" || name == "Tasks" || name == "Junk E-mail" || name == "Deleted Items" || name == "Conversation History" || name == "Archive")
                                {
                                    // A plain well-known name such as "Inbox" becomes "\Inbox" and
                                    // is kept as a system-defined folder.
                                    name = @"\" + name;
                                    currentFolder.folderpath = name;
                                    currentFolder.type = "SYSTEM DEFINED FOLDER";
                                    DefaultFolders.Add(currentFolder);
                                }
                                else
                                {
                                    // Every remaining name gets the "\VIEW\" prefix, so "Meetings"
                                    // is stored as "\VIEW\Meetings" in SystemFolders.
                                    currentFolder.type = "EXCHANGE VIEW";
                                    name = @"\VIEW" + "\\" + name;
                                    currentFolder.folderpath = name;
                                    SystemFolders.Add(currentFolder);
                                }


                            }


                        }
                        catch (Exception ex)
                        {
                            // One bad view costs a message box, not the rest of the scan.
                            MessageBox.Show(ex.Message);
                            continue;
                        }
                        
                    }





                    // The relative path resolves against the current working directory, and any
                    // earlier file there is overwritten.
                    System.IO.File.WriteAllText(@"listOfFolders.txt", checkDesign);
                }
                else
                {
                    // Undoes the disable from the open step, because the tree-building code after
                    // this branch is skipped.
                    MessageBox.Show("N\\W nsf file");
                    this.Enabled = true;
                    statusLabel.Text = "";
                    return;
                }

                // Default folders are drawn first, then user folders, then views, so nodes appear
                // under the root in that order.
                for (int i = 0; i < DefaultFolders.Count; i++)
                {
                    currentFolder = DefaultFolders.Retrieve(i);
                    string folderpath = currentFolder.folderpath;
                    
                    // Removing "\(" before the lone brackets joins the bracketed part to the
                    // segment before it instead of starting a new level.
                    folderpath = folderpath.Replace(@"\(", "");
                    folderpath = folderpath.Replace(@"(", "");
                    folderpath = folderpath.Replace(@")", "");

                    // The cleaned path is split on backslashes by BuildTreeNodes, so "\Inbox"
                    // gives one level named Inbox.
                    BuildTreeNodes(folderTreeView, folderpath, '\\');

                }
                // User folder paths keep their "\Mail\" prefix here, so they sit under a Mail
                // segment in the tree.
                for (int i = 0; i < UserFolders.Count; i++)
                {
                    currentFolder = UserFolders.Retrieve(i);
                    string folderpath = currentFolder.folderpath;
                                  
                    // Worked case: view "Projects\(Old)" was stored as "\Mail\Projects\(Old)";
                    // removing "\(" gives "\Mail\ProjectsOld)", and removing ")" gives
                    // "\Mail\ProjectsOld".
                    folderpath = folderpath.Replace(@"\(", "");
                    folderpath = folderpath.Replace(@"(", "");
                    folderpath = folderpath.Replace(@")", "");
                    BuildTreeNodes(folderTreeView, folderpath, '\\');
                }

                for (int i = 0; i < SystemFolders.Count; i++)
                {
                    currentFolder = SystemFolders.Retrieve(i);
                    string folderpath = currentFolder.folderpath;
                   
                    // "\(" keeps its separator here, so "\VIEW\(Meetings)" still starts with
                    // the "\VIEW\" prefix that is stripped below.
                    folderpath = folderpath.Replace(@"\(", @"\");
                    folderpath = folderpath.Replace(@"(", "");
                    folderpath = folderpath.Replace(@")", "");
                    // Paths holding "\VIEW" lose that prefix; any others lose a "\Mail\" prefix
                    // before being drawn.
                    if(folderpath.Contains(@"\VIEW"))
                    {
                        // "\VIEW\Meetings" becomes "Meetings", so views are built without a prefix
                        // or leading backslash, unlike default and user folder paths.
                        folderpath = folderpath.Replace(@"\VIEW\", "");
                        BuildTreeNodes(folderTreeView, folderpath, '\\');
                    }
                    else
                    {
                        folderpath = folderpath.Replace(@"\Mail\", @"");
                        BuildTreeNodes(folderTreeView, folderpath, '\\');
                    }
                  
                    
                }
                // The scan is complete, so the progress bar and status text go back to their idle
                // state.
                progressBar.Value = 0;
                statusLabel.Text = "";
                folderTreeView.Invoke((MethodInvoker)delegate
                {
                    // Expanding after all nodes exist shows every level at once.
                    folderTreeView.ExpandAll();
                });

                // Matches the disable done when the database was opened; the controls work again
                // only after the tree is complete.
                this.Enabled = true;

                MessageBox.Show("Folders Scanned Successfully", "AldeTec");
               
                
            }



        }
        /// <summary>
        /// Needs a loaded file: with no root node it does nothing, and when TotalItems returns zero
        /// for the root's children it warns and stops. Otherwise it passes the database, the
        /// attachment folder as temporary path, the tree, the three lists and SoftwareStatus to a
        /// modal ExportOptions window. IgnoreFormClosed is attached before ShowDialog, so it runs
        /// when that window closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowExportOptions(object sender, EventArgs e)
        {
           
            if (folderTreeView.Nodes.Count == 0)
                return;
            // Counts from the root's child nodes, which are the folder and view nodes built by
            // LoadNotesFolders.
            int totalItems = TotalItems(folderTreeView.Nodes[0].Nodes);
          
            if (totalItems == 0)
            {
                MessageBox.Show("Empty folder, select non-empty folder", "AldeTec");
                return;
            }
            // The export window takes references to this form's lists and tree, not separate
            // copies.
            ExportOptions export = new ExportOptions();
            export.Owner = this;
            export.database = database;
            export.tempPath = attachmentFolder;
            export.treeView = this.folderTreeView;
            export.defolderlist = DefaultFolders;
            export.sysdefolderlist = SystemFolders;
            export.userdefolderlist = UserFolders;
            export.SoftwareAs = SoftwareStatus;
            export.StartPosition = FormStartPosition.CenterScreen;
            export.FormClosed += new FormClosedEventHandler(IgnoreFormClosed);
            // ShowDialog blocks this handler until the export window is closed.
            export.ShowDialog();
          
        }

        /// <summary>
        /// Disables this form while the modal ActivationForm edits License, and the closed handler
        /// enables it again. Because ShowDialog blocks, StartBackgroundCheck runs only after the
        /// activation window has closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowActivation(object sender, EventArgs e)
        {
            ActivationForm abForm = null;
            if (abForm == null)
            {
                this.Enabled = false;
                abForm = new ActivationForm();
                abForm.Owner = this;
                abForm.lc = License;
                abForm.StartPosition = FormStartPosition.CenterScreen;
                // Runs when the dialog closes, clearing the local reference and giving control
                // back to the main form.
                abForm.FormClosed += delegate
                {
                    abForm = null;
                    this.Enabled = true;
                };
                abForm.ShowDialog();
            }

            // Reached only after the activation window has closed.
            StartBackgroundCheck();
        }
        /// <summary>
        /// Open the online user guide page to the final user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenHelpPage(object sender, EventArgs e)
        {
            // A web address given to Process.Start is opened by the shell with the default
            // browser.
            Process.Start("http://www.converter-vendor.example/converters/NSF-to-EML-Converter.php");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleToolStripItemClick(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Application.Exit ends every message loop of the application and closes all of its forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExitButtonClick(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Has the same loaded-file and non-empty checks as ShowExportOptions. It then opens
        /// ExportToOffice365 with the same data, plus the Office 365 Exchange Web Services address
        /// as SERVER.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowOffice365Export(object sender, EventArgs e)
        {
            if (folderTreeView.Nodes.Count == 0)
                return;

            int totalItems = TotalItems(folderTreeView.Nodes[0].Nodes);

            if (totalItems == 0)
            {
                MessageBox.Show("Empty folder, select non-empty folder", "AldeTec");
                return;
            }
            ExportToOffice365 export = new ExportToOffice365();
            export.Owner = this;
            // A License with Plan "RSIhome" forces "trial" mode and shows the demo-limit notice. A
            // null License, or any other plan, passes SoftwareStatus through unchanged.
            if (License != null)
            {
                if (License.Plan == "RSIhome")
                {
                    MessageBox.Show("Please Activate License to convert NSF data to EML. You can only convert First 100 emails to EML in Demo Version ", "AldeTec");
                    export.SoftwareAs = "trial";
                }
                else
                {
                    export.SoftwareAs = SoftwareStatus;
                }
            }
            else
            {
                export.SoftwareAs = SoftwareStatus;
            }
          
            export.database = database;
            export.tempPath = attachmentFolder;
            export.treeView = this.folderTreeView;
            export.defolderlist = DefaultFolders;
            export.sysdefolderlist = SystemFolders;
            export.userdefolderlist = UserFolders;
            // Fixes the target to the Office 365 Exchange Web Services endpoint, so this window
            // does not ask which server to use.
            export.SERVER = "https://outlook.office365.com/EWS/Exchange.asmx";
            export.StartPosition = FormStartPosition.CenterScreen;
            // IgnoreExportFormClosed is attached before the modal ShowDialog call, so it runs when
            // the export window closes.
            export.FormClosed += new FormClosedEventHandler(IgnoreExportFormClosed);
            export.ShowDialog();

        }
    }

}
