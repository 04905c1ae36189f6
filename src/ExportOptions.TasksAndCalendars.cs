/*
 * Exports the entries of a named Domino view as Aspose MAPI tasks or appointments, one item per
 * view row. Both methods follow the same path: open the view, decide how many rows to take from
 * SoftwareAs, and read each document's fields and "$FILE" attachments. They then build a MapiTask
 * or MapiCalendar and, depending on exportFormat, either add it to currentFolder or save it as a
 * .msg file under currentItemName. Attachments are extracted into per-row folders under tempPath
 * and read back into the item. Progress goes to statusLabel and progressBar through
 * Control.Invoke, and the methods read form fields (database, SoftwareAs, exportFormat, tempPath,
 * currentFolder, currentItemName) instead of taking parameters.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Domino;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;

namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        /// <summary>
        /// Reads up to num rows of the view named viewName as tasks, taking Subject, StartDateTime
        /// and DueDate from each document plus its "$FILE" attachments. Nothing is returned:
        /// results go into currentFolder or into .msg files, and errors are either shown in a
        /// message box or swallowed per row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportTasksFromView(string viewName)
        {
            // An exception outside the per-row try, such as one from GetView or AllEntries, lands
            // in the catch at the end and shows its message. No rows are exported after that.
            try
            {

                // With no database open the method returns without exporting or reporting
                // anything.
                if (database != null)
                {
                    int num = 0;
                    NotesView view = database.GetView(viewName);
                    int entryCount = view.EntryCount;
                    // The view name comes straight from the caller. If the view is not found,
                    // reading its properties throws, and the outer catch shows the error and ends
                    // the export.
                    entryCount.ToString();
                    NotesViewEntryCollection allEntries = view.AllEntries;
                    allEntries.Count.ToString();
                    // text, text2 and emailSubject are declared outside the loop and reset per
                    // row, so a document without Subject, StartDateTime or DueDate has none.
                    string text = "";
                    string text2 = "";
                    string emailSubject = "";
                    string text3 = "";
                    string text4 = "";
                    // Any SoftwareAs value other than "pst" caps the row count at 30. For example,
                    // a view with 120 entries gives num 30 without "pst" and 120 with it. A view
                    // with 12 entries gives 12 either way, and an empty view gives 0, so the loop
                    // never runs.
                    if (SoftwareAs != "pst")
                    {
                        if (allEntries.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = allEntries.Count;
                        }
                    }
                    else
                    {
                        num = allEntries.Count;
                    }
                    // These delegates are created on first use and reused for every later row.
                    // They read rowCount and num only when invoked, and a for-loop variable is one
                    // variable for the whole loop, so each call shows the current row.
                    MethodInvoker method = null;
                    MethodInvoker method2 = null;
                    // Rows are counted from 1 because GetNthEntry takes a 1-based position, so the
                    // loop runs from 1 to num inclusive.
                    for (int rowCount = 1; rowCount <= num; rowCount++)
                    {
                        // The per-row try lets a failing row be skipped silently so the loop
                        // carries on with the next one. A row that fails here also gets no status
                        // or progress update, because those come after the failing step.
                        try
                        {
                            // text3 collects the names of this row's attachments, each followed by
                            // ";". It is cleared here so names do not carry over from the previous
                            // row.
                            text3 = "";
                            text = "";
                            text2 = "";
                            text4 = "";
                            emailSubject = "";
                            NotesViewEntry nthEntry = allEntries.GetNthEntry(rowCount);
                            NotesDocument document = nthEntry.Document;
                            // Item names are compared case-sensitively. If a name occurs more than
                            // once, the last item with that name wins, and items with other names
                            // are ignored.
                            foreach (NotesItem notesItem in (object[])document.Items)
                            {
                                if (notesItem.Name == "Subject")
                                {
                                    emailSubject = notesItem.Text;
                                }
                                if (notesItem.Name == "StartDateTime")
                                {
                                    text4 = notesItem.Text;
                                    text = text4;
                                }
                                if (notesItem.Name == "DueDate")
                                {
                                    text2 = notesItem.Text;
                                }
                            }
                            // This is the folder branch, taken when exportFormat equals the
                            // resource-table string with id 23058. A format matching neither this
                            // nor ".msg" creates no item, but the row still advances the progress
                            // bar.
                            if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                            {
                                //Creating New MapiTask obj
                                MapiTask calendar = new Aspose.Email.Mapi.MapiTask();

                                if (calendar != null)
                                {
                                    // An error inside this try, including a failed attachment
                                    // extraction, skips AddMapiMessageItem for this task and is
                                    // shown in a message box. The status label is still updated
                                    // afterwards.
                                    try
                                    {
                                        //Adding Subject
                                        calendar.Subject = emailSubject;
                                        //Adding StartDateTime
                                        try
                                        {
                                            // DateTime.Parse uses the current culture. Empty text
                                            // leaves the date unset, and text that does not parse
                                            // is dropped by the empty catch, so the task ends up
                                            // without that date instead of failing.
                                            if (text != "")
                                            {
                                                calendar.StartDate = DateTime.Parse(text);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        //Adding DueDate
                                        try
                                        {
                                            if (text2 != "")
                                            {
                                                calendar.DueDate = DateTime.Parse(text2);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // Attachments are found by scanning all items again for
                                        // ones named "$FILE". Only the first value of each such
                                        // item is used, as the attachment name.
                                        if (document.HasEmbedded)
                                        {

                                            foreach (NotesItem notesItem in (object[])document.Items)
                                            {
                                                if (notesItem.Name.Equals("$FILE"))
                                                {
                                                    object[] attachmentArray = (object[])notesItem.Values;
                                                    text3 = text3 + attachmentArray[0].ToString() + ";";
                                                    attachmentArray[0].ToString();
                                                    // The row number is appended straight to tempPath,
                                                    // so row 7 uses tempPath + "7" and each row gets its
                                                    // own folder. CreateDirectory does nothing if the
                                                    // folder already exists.
                                                    string path1 = tempPath + rowCount.ToString();
                                                    Directory.CreateDirectory(path1);
                                                    // Path.GetFileName keeps only the last segment of
                                                    // the attachment name, so the extracted file lands
                                                    // directly in the row folder.
                                                    string text7 = path1 + "\\" + Path.GetFileName(attachmentArray[0].ToString());
                                                    document.GetAttachment(attachmentArray[0].ToString()).ExtractFile(text7);
                                                    try
                                                    {
                                                        // The extracted file is read back into memory and
                                                        // added with its full temporary path as the name. A
                                                        // failure here drops only this attachment, whereas a
                                                        // failure in ExtractFile above abandons the whole
                                                        // task.
                                                        calendar.Attachments.Add(text7, System.IO.File.ReadAllBytes(text7));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        //finally Adding to the folder
                                        currentFolder.AddMapiMessageItem(calendar);

                                    }
                                    catch (Exception ex)
                                    {
                                        // Only the exception message is shown, and the loop then
                                        // continues with the next row.
                                        MessageBox.Show(ex.Message);
                                    }
                                }

                                // Invoke runs the update on the thread that owns the label and
                                // waits until it finishes, so the text matches the row just
                                // processed. For example, it shows "Exporting 3 Of 30 Messages".
                                statusLabel.Invoke(method ?? (method = delegate
                                {
                                    statusLabel.Text = string.Concat(new string[]
                                    {
                                        "Exporting ",
                                        rowCount.ToString(),
                                        " Of ",
                                        num.ToString(),
                                        " Messages"
                                    });
                                }));
                            }
                            else if (exportFormat == ".msg")
                            {
                                // The file name is built from the subject alone and passed through
                                // RemoveSpecialCharacters before it becomes part of the path.
                                string fileName = emailSubject;
                                if (fileName == "")
                                {
                                    fileName = emailSubject;
                                }
                                fileName = RemoveSpecialCharacters(fileName);

                                //This just replaces certain words to create a save path
                                string msgpath = currentItemName + "\\" + fileName + "_" + rowCount.ToString() + ".msg";
                                // The "_" plus row number suffix keeps names distinct when several
                                // tasks share a subject. Paths over 250 characters are rebuilt
                                // with the name cut to its first 50 characters: a long subject on
                                // row 4 becomes currentItemName, "\\", 50 name characters and
                                // "_4.msg". Math.Min keeps a shorter name whole.
                                if (msgpath.Length > 250)
                                {
                                    msgpath = currentItemName + "\\" + fileName.Substring(0, Math.Min(50, fileName.Length)) + "_" + rowCount.ToString() + ".msg";
                                }

                                //Creating New MapiTask to save as msg
                                MapiTask tasks = new Aspose.Email.Mapi.MapiTask();
                                // Unlike the folder branch, any error inside this try is swallowed
                                // without a message. A task that fails to save therefore produces
                                // no .msg file and no notice.
                                if (tasks != null)
                                {
                                    try
                                    {
                                        //Calling All Subject property
                                        tasks.Subject = emailSubject;
                                        try
                                        {
                                            if (text != "")
                                            {
                                                tasks.StartDate = DateTime.Parse(text);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            if (text2 != "")
                                            {
                                                tasks.DueDate = DateTime.Parse(text2);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // Attachment handling matches the folder branch: each
                                        // "$FILE" item's first value is extracted into tempPath
                                        // plus the row number and then read into the task.
                                        if (document.HasEmbedded)
                                        {
                                            foreach (NotesItem notesItem in (object[])document.Items)
                                            {
                                                if (notesItem.Name.Equals("$FILE"))
                                                {
                                                    object[] attachmentArray = (object[])notesItem.Values;
                                                    text3 = text3 + attachmentArray[0].ToString() + ";";
                                                    attachmentArray[0].ToString();
                                                    string path1 = tempPath + rowCount.ToString();
                                                    Directory.CreateDirectory(path1);
                                                    string text7 = path1 + "\\" + Path.GetFileName(attachmentArray[0].ToString());
                                                    document.GetAttachment(attachmentArray[0].ToString()).ExtractFile(text7);
                                                    try
                                                    {
                                                        tasks.Attachments.Add(text7, System.IO.File.ReadAllBytes(text7));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        //Finally Saving as msg file
                                        tasks.Save(msgpath, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                    }
                                    catch
                                    {

                                    }
                                }

                                // This branch builds a new delegate for every row instead of
                                // caching one; the resulting text is the same.
                                statusLabel.Invoke(new MethodInvoker(delegate
                                {
                                    statusLabel.Text = string.Concat(new string[]
                                    {
                                        "Exporting ",
                                        rowCount.ToString(),
                                        " Of ",
                                        num.ToString(),
                                        " Messages"
                                    });
                                }));
                            }
                            // The progress bar is set to the 1-based row number after each row,
                            // whatever the export format. With num 30, the last value set is 30.
                            progressBar.Invoke(method2 ?? (method2 = delegate
                                {
                                    progressBar.Value = rowCount;
                                }));
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors raised outside the row loop reach here. One message is shown and the
                // method returns.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as ExportTasksFromView but for appointments. It reads body,
        /// subject, location, and start and end times from each document, builds a MapiCalendar,
        /// and either adds it to currentFolder or saves it as a .msg file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportCalendarsFromView(string viewName)
        {
            try
            {

                if (database != null)
                {
                    int num = 0;
                    NotesView view = database.GetView(viewName);
                    int entryCount = view.EntryCount;
                    entryCount.ToString();
                    NotesViewEntryCollection allEntries = view.AllEntries;
                    allEntries.Count.ToString();
                    string text = "";
                    string text2 = "";
                    string emailBody = "";
                    string emailSubject = "";
                    string text3 = "";
                    string text4 = "";
                    string text5 = "";
                    // The same rule as for tasks applies: at most 30 rows unless SoftwareAs is
                    // "pst", and 0 rows for an empty view.
                    if (SoftwareAs != "pst")
                    {
                        if (allEntries.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = allEntries.Count;
                        }
                    }
                    else
                    {
                        num = allEntries.Count;
                    }
                    // These cached delegates read rowCount and num at the moment they are invoked,
                    // as in the task export.
                    MethodInvoker method = null;
                    MethodInvoker method2 = null;
                    for (int rowCount = 1; rowCount <= num; rowCount++)
                    {
                        try
                        {
                            // Only text5 is reset here. The other strings are overwritten on every
                            // row by the GetItemText calls below, so their values cannot carry
                            // over from an earlier row.
                            text5 = "";
                            NotesViewEntry nthEntry = allEntries.GetNthEntry(rowCount);
                            NotesDocument document = nthEntry.Document;
                            // Every field is read through GetItemText by item name. The
                            // CompletedDateTime and PostedDate results are not kept.
                            emailBody = GetItemText(document.GetItemValue("$Body"));
                            // "$Subject" and "Subject" are separate items: the appointment's
                            // subject comes from "Subject", while the "$Subject" text goes into
                            // text4 for the cleanup below.
                            text4 = GetItemText(document.GetItemValue("$Subject"));
                            text3 = GetItemText(document.GetItemValue("Location"));
                            emailSubject = GetItemText(document.GetItemValue("Subject"));
                            text = GetItemText(document.GetItemValue("StartDateTime"));
                            text2 = GetItemText(document.GetItemValue("EndDateTime"));
                            GetItemText(document.GetItemValue("CompletedDateTime"));
                            GetItemText(document.GetItemValue("PostedDate"));
                            // Failures in this subject cleanup are swallowed so that they never
                            // skip the row.
                            try
                            {
                                if (text4.Contains("RE: "))
                                {
                                    Regex regex = new Regex("RE:(.*?)");
                                    Match match = regex.Match(text4);
                                    text4 = match.Groups[1].ToString();
                                    if (text4.Contains("Re: "))
                                    {
                                        string[] array = Regex.Split(text4, "Re: ");
                                        text4 = array[0];
                                    }
                                }
                            }
                            catch
                            {

                            }
                            // Both branches copy subject, location, body and dates into the
                            // appointment.
                            if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                            {
                                // A fresh MapiCalendar is created for each row, so nothing set on
                                // one appointment carries into the next.
                                MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();

                                    try
                                    {
                                        calendar.Subject = emailSubject;
                                        calendar.Location = text3;
                                        calendar.Body = emailBody;
                                        try
                                        {
                                            // StartDateTime maps to StartDate and EndDateTime to
                                            // EndDate. Empty or unparseable text leaves that date
                                            // unset.
                                            if (text != "")
                                            {
                                                calendar.StartDate = DateTime.Parse(text);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            if (text2 != "")
                                            {
                                                calendar.EndDate = DateTime.Parse(text2);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // Attachments are handled as in the task export, and text5
                                        // collects their names, each followed by ";".
                                        if (document.HasEmbedded)
                                        {
                                            foreach (NotesItem notesItem in (object[])document.Items)
                                            {
                                                if (notesItem.Name.Equals("$FILE"))
                                                {
                                                    object[] attachmentArray = (object[])notesItem.Values;
                                                    text5 = text5 + attachmentArray[0].ToString() + ";";
                                                    attachmentArray[0].ToString();
                                                    // Both export branches write a row's attachments to
                                                    // the same folder, tempPath plus the row number, for
                                                    // example tempPath + "12" for row 12.
                                                    string path1 = tempPath + rowCount.ToString();
                                                    Directory.CreateDirectory(path1);
                                                    string text7 = path1 + "\\" + Path.GetFileName(attachmentArray[0].ToString());
                                                    document.GetAttachment(attachmentArray[0].ToString()).ExtractFile(text7);
                                                    try
                                                    {
                                                        // A failure to read or add the file drops only this
                                                        // attachment. A failure in ExtractFile above reaches
                                                        // the outer catch instead.
                                                        calendar.Attachments.Add(text7, System.IO.File.ReadAllBytes(text7));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        // If an error happens before this line, such as a failed
                                        // extraction, the appointment is not added and the error is
                                        // shown. The row still advances the status and progress.
                                        currentFolder.AddMapiMessageItem(calendar);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }

                                // The label reads "Messages" for appointments too, because the
                                // text is shared with the other exports.
                                statusLabel.Invoke(method ?? (method = delegate
                                {
                                    statusLabel.Text = string.Concat(new string[]
                                    {
                                        "Exporting ",
                                        rowCount.ToString(),
                                        " Of ",
                                        num.ToString(),
                                        " Messages"
                                    });
                                }));
                            }
                            else if (exportFormat == ".msg")
                            {
                                string fileName = emailSubject;
                                if (fileName == "")
                                {
                                    fileName = emailSubject;
                                }
                                // The file name comes from the subject and is cleaned by
                                // RemoveSpecialCharacters, as in the task export.
                                fileName = RemoveSpecialCharacters(fileName);

                                //This just replaces certain words to create a save path
                                string msgpath = currentItemName + "\\" + fileName + "_" + rowCount.ToString() +".msg";
                                // The same 250-character limit applies: an over-long path is
                                // rebuilt with the name cut to 50 characters, and the row suffix
                                // stays so names remain distinct.
                                if (msgpath.Length > 250)
                                {
                                    msgpath = currentItemName + "\\" + fileName.Substring(0, Math.Min(50, fileName.Length)) + "_" + rowCount.ToString() + ".msg";
                                }

                                //Creating New MapiCalendar to save as msg
                                MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();
                                // Any error in this block is swallowed silently, so a failed
                                // appointment leaves no file and shows no message.
                                try
                                {
                                    calendar.Subject = emailSubject;
                                    calendar.Location = text3;
                                    calendar.Body = emailBody;
                                    try
                                    {
                                        if (text != "")
                                        {
                                            calendar.StartDate = DateTime.Parse(text);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        if (text2 != "")
                                        {
                                            calendar.EndDate = DateTime.Parse(text2);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    // Attachments are extracted into the row folder and read back
                                    // before saving, so they end up inside the .msg file.
                                    if (document.HasEmbedded)
                                    {

                                        foreach (NotesItem notesItem in (object[])document.Items)
                                        {
                                            if (notesItem.Name.Equals("$FILE"))
                                            {
                                                object[] attachmentArray = (object[])notesItem.Values;
                                                text5 = text5 + attachmentArray[0].ToString() + ";";
                                                attachmentArray[0].ToString();
                                                string path1 = tempPath + rowCount.ToString();
                                                Directory.CreateDirectory(path1);
                                                string text7 = path1 + "\\" + Path.GetFileName(attachmentArray[0].ToString());
                                                document.GetAttachment(attachmentArray[0].ToString()).ExtractFile(text7);
                                                try
                                                {
                                                    calendar.Attachments.Add(text7, System.IO.File.ReadAllBytes(text7));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    // Saving is the last step, so an exception anywhere earlier in
                                    // this block leaves no file on disk for this row.
                                    calendar.Save(msgpath, AppointmentSaveFormat.Msg);
                                }
                                catch
                                {

                                }

                                // A new delegate is built for every row here; the text shown is
                                // the same as in the folder branch.
                                statusLabel.Invoke(new MethodInvoker(delegate
                                {
                                    statusLabel.Text = string.Concat(new string[]
                                    {
                                        "Exporting ",
                                        rowCount.ToString(),
                                        " Of ",
                                        num.ToString(),
                                        " Messages"
                                    });
                                }));
                            }
                            // The progress bar advances for every row that gets this far,
                            // whichever format was chosen.
                            progressBar.Invoke(method2 ?? (method2 = delegate
                                {
                                    progressBar.Value = rowCount;
                                }));
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors outside the row loop arrive here, such as a missing view. One
                // message is shown and the method ends.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
