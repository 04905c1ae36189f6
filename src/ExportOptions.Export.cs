/*
 * Exports the folders the user selected, either into PST stores through Aspose.Email's
 * PersonalStorage or into directories on disk. The mode depends on whether exportFormat equals
 * table string 23058. CallToChildThread is built to run on a worker thread, with every control
 * change going through Invoke. It locks the form, opens the first store with CreatePST, walks
 * three folder lists and passes each checked folder to Export_Data. In PST mode a size limit from
 * hiddenOptionTextBox can make CreatePST start another store between folders. Export_Data builds
 * the target with EnsureStandardFolderPath and EnsureFolderPath, or creates the directory in
 * currentItemName, then picks an exporter from the folder path.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using System.Threading;
using Microsoft.Win32;

namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        #region All Local Functions

        /// <summary>
        /// Starts a new PST store, but only when exportFormat equals table string 23058; in any
        /// other mode it does nothing. The file name joins lastPath, table string 12570, the folder
        /// name and table string 23084. The folder name is table string 23068 plus the current date
        /// and time, plus a counter when anonymiseCheckBox is checked. Errors from creating or
        /// opening the file reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreatePST()
        {
            try
            {
                if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                {
                    // Two stores begun within the same clock second get the same time text, so for
                    // split stores the counter added below is what keeps the names apart.
                    currentFolderName = ResourceStrings.StringTable.GetString(23068) + System.DateTime.Now.ToString();
                    if (anonymiseCheckBox.Checked)
                    {
                        // The counter is written into the name and then raised, so each later
                        // split store gets the next number. For example, with fileCounter at 1 the
                        // name gains table string 12080, "1" and table string 12086, and the next
                        // call uses 2.
                        currentFolderName = currentFolderName + ResourceStrings.StringTable.GetString(12080) + fileCounter.ToString() + ResourceStrings.StringTable.GetString(12086);
                        fileCounter++;
                    }
                    // Every occurrence of table strings 15142 and 10978 is removed from the name,
                    // which by now carries the date and time text. The result is used both in the
                    // file name and as the store's display name.
                    currentFolderName = currentFolderName.Replace(ResourceStrings.StringTable.GetString(15142), "");
                    currentFolderName = currentFolderName.Replace(ResourceStrings.StringTable.GetString(10978), "");
                    exportFileName = lastPath + ResourceStrings.StringTable.GetString(12570) + currentFolderName + ResourceStrings.StringTable.GetString(23084);
                    // Only one store is kept in personalStorage, so the previous one is closed
                    // through ClosePersonalStorage before the field is replaced; a null field
                    // skips this step.
                    if (personalStorage != null)
                    {
                        ClosePersonalStorage();
                    }
                    // A missing file is created in Unicode PST format. A file that already has
                    // this name is opened instead, so its existing contents are kept.
                    if (!File.Exists(exportFileName))
                    {
                        personalStorage = PersonalStorage.Create(exportFileName, FileFormatVersion.Unicode);
                    }
                    else
                    {
                        personalStorage = PersonalStorage.FromFile(exportFileName, true);                        
                    }
                    if (currentFolderName != "")
                    {
                        // The store's display name is set to the same folder name that went into
                        // the file name.
                        personalStorage.Store.ChangeDisplayName(currentFolderName);
                        // The seven standard folders are created in this order inside one try. If
                        // one call throws, the empty catch skips the remaining ones and the store
                        // is kept as it is. Their display names are table strings 362, 23096,
                        // 23116, 23134, 23148, 23164 and 23188; EnsureStandardFolderPath checks
                        // path parts against several of the same strings when it picks a folder
                        // type.
                        try
                        {
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(362), StandardIpmFolder.Inbox);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23096), StandardIpmFolder.Journal);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23116), StandardIpmFolder.Outbox);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23134), StandardIpmFolder.Appointments);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23148), StandardIpmFolder.DeletedItems);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23164), StandardIpmFolder.Drafts);
                            personalStorage.CreatePredefinedFolder(ResourceStrings.StringTable.GetString(23188), StandardIpmFolder.Notes);
                        }
                        catch
                        {
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                // A file that cannot be created or opened ends the export; the caller reports it.
                throw;
            }
        }
        /// <summary>
        /// Runs one full export. It locks the controls, opens the first store in PST mode, then
        /// exports the checked folders of defolderlist, sysdefolderlist and userdefolderlist in
        /// that order. Finally it closes the store and reports either completion or cancellation.
        /// Each control change goes through Invoke, so it runs on the thread that owns the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CallToChildThread()
        {
            TreeNode node;
            long fileLength;
            int index;
            FolderList folderItem;
            string folderPath;
            try
            {
                // The format, split, path and browse controls are disabled for the whole export,
                // because the loops below keep reading anonymiseCheckBox and hiddenOptionTextBox
                // as they go.
                buttonExport.Invoke((MethodInvoker)(delegate { buttonExport.Enabled = false; }));
                hiddenFormatRadio.Invoke((MethodInvoker)(delegate { hiddenFormatRadio.Enabled = false; }));
                anonymiseCheckBox.Invoke((MethodInvoker)(delegate { anonymiseCheckBox.Enabled = false; }));
                hiddenOptionTextBox.Invoke((MethodInvoker)(delegate { hiddenOptionTextBox.Enabled = false; }));
                formatGroup.Invoke((MethodInvoker)(delegate { formatGroup.Enabled = false; }));
                pathTextBox.Invoke((MethodInvoker)(delegate { pathTextBox.Enabled = false; }));
                browseButton.Invoke((MethodInvoker)(delegate { browseButton.Enabled = false; }));
                buttonExport.Invoke((MethodInvoker)(delegate { buttonExport.Enabled = true; }));
                // currentFolderName starts empty for this run. In PST mode CreatePST sets it next;
                // in other modes it stays empty.
                currentFolderName = "";
                if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                {
                    // splitSizeInBytes starts at zero, so no split check applies until a folder
                    // loop reads a limit from hiddenOptionTextBox.
                    splitSizeInBytes = 0;
                    if (anonymiseCheckBox.Checked == false)
                    {
                        CreatePST();
                    }
                    else
                    {
                        try
                        {
                            // When splitting is on and the first file cannot be created, the
                            // error goes on to the handler at the end, which reports it and stops
                            // the export.
                            CreatePST();
                        }
                        catch (Exception ex)
                        {
                            throw;
                        }
                    }
                }
                // The three lists are walked in turn with the same steps. cancelFlag is checked
                // before each item, and the break leaves only the current loop. Each later loop
                // sees the flag at its first item, so a cancel stops all remaining folders.
                for (index = 0; index < defolderlist.Count; index++)
                {
                    if (cancelFlag == 1)
                    {
                        break;
                    }
                    // The stored path loses table strings 12080, 12086 and 12092 and is then
                    // prefixed with the text of the tree's first root node to find its node. An
                    // empty tree makes Nodes[0] throw, which goes to the error handler at the end.
                    folderItem = defolderlist.Retrieve(index);
                    folderPath = folderItem.folderpath;
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12080), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12086), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12092), "");
                    node = GetNodeFromPath(treeView.Nodes, treeView.Nodes[0].Text + folderPath);
                    // A folder whose node is not found or not checked is skipped without any
                    // export.
                    if (node != null && node.Checked)
                    {
                        if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                        {
                            try
                            {
                                if (anonymiseCheckBox.Checked == true && hiddenOptionTextBox.Text != "")
                                {
                                    // The limit is read on the UI thread and scaled from megabytes
                                    // to bytes, as for the other two lists. A non-numeric entry
                                    // throws, and the catch below skips the size check for this
                                    // folder.
                                    hiddenOptionTextBox.Invoke((MethodInvoker)(delegate { splitSizeInBytes = System.Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024; }));
                                    // A limit of zero or less, such as a typed 0 or a negative
                                    // number, turns the size check off for this folder.
                                    if (splitSizeInBytes > 0)
                                    {
                                        var oFile = new System.IO.FileInfo(exportFileName);
                                        fileLength = oFile.Length;
                                        // The check runs before the folder is exported, so a split
                                        // happens only between folders, and one large folder can
                                        // take a store past the limit. For example, a box value of
                                        // 50 gives 52,428,800 bytes; a store already at 52,500,000
                                        // bytes makes CreatePST close it and start the next one
                                        // before this folder.
                                        if (fileLength >= splitSizeInBytes)
                                        {
                                            CreatePST();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            // currentItemName joins lastPath, table string 12570 and the cleaned
                            // folder path, with every table string 23204 removed. In non-PST mode
                            // Export_Data creates this directory.
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                        else
                        {
                            // The name is built the same way when no PST store is involved.
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                    }
                }
                // Same steps as the first list, applied to the items of sysdefolderlist.
                for (index = 0; index < sysdefolderlist.Count; index++)
                {
                    if (cancelFlag == 1)
                    {
                        break;
                    }
                    folderItem = sysdefolderlist.Retrieve(index);
                    folderPath = folderItem.folderpath;
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12080), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12086), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12092), "");
                    // Only in this list, a path containing table string 12098 also loses every
                    // table string 12116 before the tree lookup and the directory name are built.
                    if (folderPath.IndexOf(ResourceStrings.StringTable.GetString(12098)) != -1)
                    {
                        folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12116), "");
                    }
                    node = GetNodeFromPath(treeView.Nodes, treeView.Nodes[0].Text + folderPath);
                    if (node != null && node.Checked)
                    {
                        if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                        {
                            try
                            {
                                if (anonymiseCheckBox.Checked == true && hiddenOptionTextBox.Text != "")
                                {
                                    hiddenOptionTextBox.Invoke((MethodInvoker)(delegate { splitSizeInBytes = System.Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024; }));
                                    // Reads the box again, giving the same limit in bytes. The
                                    // product is a long, so large entries do not overflow.
                                    splitSizeInBytes = System.Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024;
                                    if (splitSizeInBytes > 0)
                                    {
                                        var oFile = new System.IO.FileInfo(exportFileName);
                                        fileLength = oFile.Length;
                                        if (fileLength >= splitSizeInBytes)
                                        {
                                            CreatePST();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                        else
                        {
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                    }
                }
                // Same steps again for the items of userdefolderlist.
                for (index = 0; index < userdefolderlist.Count; index++)
                {
                    if (cancelFlag == 1)
                    {
                        break;
                    }
                    folderItem = userdefolderlist.Retrieve(index);
                    folderPath = folderItem.folderpath;
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12080), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12086), "");
                    folderPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12092), "");
                    node = GetNodeFromPath(treeView.Nodes, treeView.Nodes[0].Text + folderPath);
                    if (node != null && node.Checked)
                    {
                        if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                        {
                            try
                            {
                                if (anonymiseCheckBox.Checked == true && hiddenOptionTextBox.Text != "")
                                {
                                    // In this list the limit is read without Invoke, giving the
                                    // same megabytes-to-bytes value as the other two.
                                    splitSizeInBytes = System.Convert.ToInt32(hiddenOptionTextBox.Text) * 1024L * 1024;
                                    if (splitSizeInBytes > 0)
                                    {
                                        var oFile = new System.IO.FileInfo(exportFileName);
                                        fileLength = oFile.Length;
                                        if (fileLength >= splitSizeInBytes)
                                        {
                                            CreatePST();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                        else
                        {
                            currentItemName = lastPath + ResourceStrings.StringTable.GetString(12570) + folderPath;
                            currentItemName = currentItemName.Replace(ResourceStrings.StringTable.GetString(23204), "");
                            Export_Data(folderItem.foldername);
                        }
                    }
                }                
                // The storage is closed here on the normal path and by the error handler below.
                // If a ThreadAbortException ends the method early, this step is skipped.
                if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                {
                    ClosePersonalStorage();
                }
            }
            catch (ThreadAbortException ex)
            {
            }
            catch (Exception ex)
            {
                // Any other error closes the storage, is shown and stops the export, which then
                // ends as a cancelled one does.
                ClosePersonalStorage();
                MessageBox.Show(ex.Message);
                cancelFlag = 1;
            }

            // This branch resets only the cursor, shows table strings 23252 and 23292 and closes
            // the form, leaving the controls disabled.
            if (cancelFlag == 1)
            {
                buttonExport.Invoke((MethodInvoker)(delegate { buttonExport.Cursor = System.Windows.Forms.Cursors.Default; }));
                MessageBox.Show(ResourceStrings.StringTable.GetString(23252), ResourceStrings.StringTable.GetString(23292));
                // The form is closed on its own thread, as the controls above are updated.
                this.Invoke(new MethodInvoker(this.Close));
            }
            else
            {
                // On a normal finish the cursor is reset and the status label is hidden before the
                // completion message is shown.
                buttonExport.Invoke((MethodInvoker)(delegate { buttonExport.Cursor = System.Windows.Forms.Cursors.Default; }));
                statusLabel.Invoke((MethodInvoker)(delegate { statusLabel.Visible = false; }));
                // MessageBox.Show blocks this thread until the user dismisses it, so the controls
                // below stay disabled until then.
                MessageBox.Show(ResourceStrings.StringTable.GetString(23306), ResourceStrings.StringTable.GetString(23368));
                // The controls disabled at the start are enabled again, so another export can be
                // started from the same form.
                buttonExport.Invoke(new MethodInvoker(delegate { buttonExport.Enabled = true; }));
                hiddenFormatRadio.Invoke(new MethodInvoker(delegate { hiddenFormatRadio.Enabled = true; }));
                anonymiseCheckBox.Invoke(new MethodInvoker(delegate { anonymiseCheckBox.Enabled = true; }));
                hiddenOptionTextBox.Invoke(new MethodInvoker(delegate { hiddenOptionTextBox.Enabled = true; }));
                formatGroup.Invoke(new MethodInvoker(delegate { formatGroup.Enabled = true; }));
                pathTextBox.Invoke(new MethodInvoker(delegate { pathTextBox.Enabled = true; }));
                browseButton.Invoke(new MethodInvoker(delegate { browseButton.Enabled = true; }));
            }
        }
        /// <summary>
        /// Makes sure every part of folderPath exists as a folder under the store's root, and
        /// creates missing parts with folderType as the second argument of AddSubFolder. folderType
        /// can match one of five pairs of accepted values, and each pair is replaced by one type
        /// string. Any other value, including an empty one, is kept as given. The method returns
        /// the root folder's full path, not the deepest folder's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EnsureStandardFolderPath(string folderPath, string folderType)
        {
            string cleanedPath = folderPath.Replace(ResourceStrings.StringTable.GetString(12092), "");
            cleanedPath = cleanedPath.Replace(ResourceStrings.StringTable.GetString(12080), "");
            cleanedPath = cleanedPath.Replace(ResourceStrings.StringTable.GetString(12086), "");
            folderPath = cleanedPath;
            // The path is split on Path.DirectorySeparatorChar, so each part is one level of
            // nesting below the root.
            string[] allf = folderPath.Split(Path.DirectorySeparatorChar);
            if (folderType == ResourceStrings.StringTable.GetString(23386) || folderType == ResourceStrings.StringTable.GetString(11936))
            {
                folderType = ResourceStrings.StringTable.GetString(23412);
            }
            else if (folderType == ResourceStrings.StringTable.GetString(23446) || folderType == ResourceStrings.StringTable.GetString(23466))
            {
                folderType = ResourceStrings.StringTable.GetString(23484);
            }
            else if (folderType == ResourceStrings.StringTable.GetString(23512) || folderType == ResourceStrings.StringTable.GetString(416))
            {
                folderType = ResourceStrings.StringTable.GetString(23524);
            }
            else if (folderType == ResourceStrings.StringTable.GetString(23544) || folderType == ResourceStrings.StringTable.GetString(23558))
            {
                folderType = ResourceStrings.StringTable.GetString(23570);
            }
            else if (folderType == ResourceStrings.StringTable.GetString(23602) || folderType == ResourceStrings.StringTable.GetString(12174))
            {
                folderType = ResourceStrings.StringTable.GetString(23620);
            }
            // The walk starts at the root and moves down one level per part.
            FolderInfo folder = personalStorage.RootFolder;
            foreach (string st in allf)
            {
                string st1 = st.Replace(ResourceStrings.StringTable.GetString(12092), "");
                st1 = st1.Replace(ResourceStrings.StringTable.GetString(12080), "");
                st1 = st1.Replace(ResourceStrings.StringTable.GetString(12086), "");
                if (personalStorage != null)
                {
                    // An error at one level is swallowed and the walk goes on from the last folder
                    // reached. A later part can then be created one level higher than the path
                    // puts it.
                    try
                    {
                        var enumFolders = folder.EnumerateFolders();
                        bool boolfolderpresent = false;
                        // The scan does not stop at the first match, so if several subfolders
                        // share the name, the last one enumerated is used.
                        foreach (FolderInfo subFolder in enumFolders)
                        {
                            // Names are compared with the part as split, exactly and
                            // case-sensitively.
                            if (subFolder.DisplayName == st)
                            {
                                boolfolderpresent = true;
                                folder = subFolder;
                            }
                        }
                        if (boolfolderpresent == false)
                        {
                            // With an empty folderType, the first missing part picks a type by its
                            // name and falls back to table string 23646. The choice is stored in
                            // folderType, so every deeper missing part reuses it. For a path A\B
                            // where neither folder exists and A matches none of the names, both A
                            // and B are created with type 23646.
                            if (folderType == "")
                            {
                                if (st == ResourceStrings.StringTable.GetString(23134))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23646);
                                }
                                else if (st == ResourceStrings.StringTable.GetString(23096))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23620);
                                }
                                else if (st == ResourceStrings.StringTable.GetString(362))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23412);
                                }
                                else if (st == ResourceStrings.StringTable.GetString(23116))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23484);
                                }
                                else if (st == ResourceStrings.StringTable.GetString(23544))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23570);
                                }
                                else if (st == ResourceStrings.StringTable.GetString(23666))
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23524);
                                }
                                else
                                {
                                    folderType = ResourceStrings.StringTable.GetString(23646);
                                }
                            }
                            // The new folder becomes the current one, so the next part is looked
                            // up and created inside it.
                            folder = folder.AddSubFolder(st, folderType);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return personalStorage.RootFolder.RetrieveFullPath();
        }
        /// <summary>
        /// Walks or builds the same folder chain, but with no folder type. Each part is compared
        /// and created with table strings 12092, 12080 and 12086 removed. The deepest folder
        /// reached is stored in currentFolder, and its full path is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EnsureFolderPath(string folderPath)
        {
            try
            {
                string[] allf = folderPath.Split(Path.DirectorySeparatorChar);
                FolderInfo folder = personalStorage.RootFolder;
                foreach (string st in allf)
                {
                    string st1 = st;
                    st1 = st1.Replace(ResourceStrings.StringTable.GetString(12092), "");
                    st1 = st1.Replace(ResourceStrings.StringTable.GetString(12080), "");
                    st1 = st1.Replace(ResourceStrings.StringTable.GetString(12086), "");
                    if (personalStorage != null)
                    {
                        try
                        {
                            var enumFolders = folder.EnumerateFolders();
                            bool boolfolderpresent = false;
                            // As in the typed walk, the last subfolder with a matching name wins,
                            // and failures at one level are swallowed by the inner catch.
                            foreach (FolderInfo subFolder in enumFolders)
                            {
                                if (subFolder.DisplayName == st1)
                                {
                                    boolfolderpresent = true;
                                    folder = subFolder;
                                }
                            }
                            if (boolfolderpresent == false)
                            {
                                folder = folder.AddSubFolder(st1);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // currentFolder is set only when the whole walk completes. If an error escapes the
                // inner try, for example Split on a null path, the field keeps its earlier value
                // and that folder's path is returned; a null field makes the return line throw to
                // the caller.
                currentFolder = folder;
            }
            catch
            {
            }
            return currentFolder.RetrieveFullPath();
        }
        /// <summary>
        /// Prepares the target for one folder and then exports its items. In PST mode the
        /// lower-cased path is tested against table strings in a fixed order, and the first one
        /// found sets the type given to EnsureStandardFolderPath. EnsureFolderPath then sets
        /// currentFolder. In other modes the directory in currentItemName is created. The same
        /// ordered tests then choose the exporter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Export_Data(string path)
        {
            if (exportFormat == ResourceStrings.StringTable.GetString(23058))
            { 
                // The order of the tests decides the case. For example, a path containing both
                // table string 12174 and table string 11936 takes only the 12174 branch.
                if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(12174)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23620));
                }
                else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11936)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23412));
                }
                else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(12192)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23412));
                }
                else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11966)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23524));
                }
                else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11982)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23524));
                }
                else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11996)) || path.ToLower().Contains(ResourceStrings.StringTable.GetString(11966)))
                {
                    EnsureStandardFolderPath(path, ResourceStrings.StringTable.GetString(23524));
                }
                else
                {
                    // A path matching none of the strings passes an empty type, so
                    // EnsureStandardFolderPath picks a type from the names of the missing parts.
                    EnsureStandardFolderPath(path, "");
                }
                // EnsureFolderPath runs after the typed walk, so parts that already exist by name
                // are found rather than created again, and currentFolder ends on this path's
                // folder.
                EnsureFolderPath(path);
            }
            else
            {
                // CreateDirectory also creates any missing parent directories and does nothing
                // when the directory already exists.
                System.IO.Directory.CreateDirectory(currentItemName);
            }

            // Paths matching table string 12174 go to ExportContactsFromView, those matching 11936
            // or 12192 go to ExportCalendarsFromView, and those matching 11966, 11982 or 11996 go
            // to ExportTasksFromView. These tests mirror the folder-type choice above. Any other
            // path goes to ExportView.
            if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(12174)))
            {
                ExportContactsFromView(path);
            }
            else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11936)))
            {
                ExportCalendarsFromView(path);
            }
            else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(12192)))
            {
                ExportCalendarsFromView(path);
            }
            else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11966)))
            {
                ExportTasksFromView(path);
            }
            else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11982)))
            {
                ExportTasksFromView(path);
            }
            else if (path.ToLower().Contains(ResourceStrings.StringTable.GetString(11996)) || path.ToLower().Contains(ResourceStrings.StringTable.GetString(11966)))
            {
                ExportTasksFromView(path);
            }
            else
            {
                ExportView(path);
            }
        }
        #endregion
    }
}
