/*
 * Fills the form's mail list from one Domino view. RunConversion clears the list, resets mailLinks
 * and picks a reader from case-insensitive substrings of itemClass. ConvertPlainView or
 * ConvertParsedView then walks the view's entries in order and builds one MailLinkList per entry.
 * Each reader saves "$FILE" attachments to numbered folders under attachmentFolder and appends
 * each row both to mailLinks and to MailList. The readers share the database, mailLinks,
 * currentLink, attachmentFolder and progressBar fields with the rest of the form, and an error in
 * one entry only skips that entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Domino;
using System.Text.RegularExpressions;

namespace NSFtoEMLConverter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs one whole conversion: it disables the tree, picks a reader, then resets the status
        /// label and progress bar and re-enables the tree. Any exception from the reader or from
        /// the resets lands in the outer catch, which calls ReenableFolderTree instead of
        /// EnableFolderTree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunConversion()
        {
            try
            {
                folderTreeView.Enabled = false;
                // Clearing first keeps rows from a previous view out of this run's list.
                MailList.ClearObjects();
                statusLabel.Text = "Collecting Mails...";
                try
                {
                     // A fresh list, so mailLinks only holds rows collected by this run.
                     mailLinks = new List<MailLinkList>();
                }
                catch (Exception)
                {
                    
                }
                // The checks run in order and the first match wins; ToLower makes them
                // case-insensitive. For example "Meetings" contains none of "mail", "memo",
                // "mess", "appoi" or "calend", so it reaches the "meeti" test and goes to
                // ConvertPlainView.
                if (itemClass.ToLower().Contains("mail"))
                {
                    // Any view name containing "mail" goes to ExportContacts, which gets the name
                    // unchanged.
                    ExportContacts(itemClass);
                }
                else if (itemClass.ToLower().Contains("memo"))
                {
                    // Names containing "memo" or "mess" use the reader that parses dates, keeps
                    // the body and reduces the sender to an address.
                    ConvertParsedView(itemClass);
                }
                else if (itemClass.ToLower().Contains("mess"))
                {
                    ConvertParsedView(itemClass);
                }
                else if (itemClass.ToLower().Contains("appoi"))
                {
                    // Appointment and calendar names use ConvertPlainView, which takes its end
                    // date from _EndDateTime rather than PostedDate.
                    ConvertPlainView(itemClass);
                }
                else if (itemClass.ToLower().Contains("calend"))
                {
                    ConvertPlainView(itemClass);
                }
                else if (itemClass.ToLower().Contains("meeti") || itemClass.ToLower().Contains("appoi"))
                {
                    ConvertPlainView(itemClass);
                }
                else
                {
                    // A name that matches no substring falls through to convert_to_eml.
                    convert_to_eml(itemClass);
                }
                statusLabel.Text = "";
                progressBar.Value = 0;
                // Control.Invoke runs EnableFolderTree on the thread that owns the tree and waits
                // for it to finish.
                folderTreeView.Invoke(new MethodInvoker(EnableFolderTree));
            }
            catch (Exception)
            {
                // On failure the tree is re-enabled through ReenableFolderTree instead, again on
                // the tree's own thread.
                folderTreeView.Invoke(new MethodInvoker(ReenableFolderTree));

            }
        }

        /// <summary>
        /// Builds meeting rows by scanning every item of each document by name. The item_type is
        /// always the meeting type and the body is always left empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertPlainView(string viewName)
        {
            try
            {
                // Drops rows already collected, so this reader's rows replace the list rather than
                // extend it.
                if (mailLinks.Count > 0)
                {
                    mailLinks = new List<MailLinkList>();
                }
                // With no open database nothing is read, and the list stays as it was reset.
                if (database != null)
                {
                    NotesView view = database.GetView(viewName);
                    NotesViewEntryCollection entries = view.AllEntries;

                    string body = "";
                    string startDate = "";
                    string endDate = "";
                    string subject = "";
                    string attachmentNames = "";
                    string dates = "";
                    string from = "";
                    string startTimeZone = "";
                    string endTimeZone = "";
                    // itemNumber counts only entries that produced a row, so skipped entries leave
                    // no gap in itemno. The loop index still advances past them, and that index
                    // names the attachment folders.
                    int itemNumber = 0;

                    List<AttachmentList> attList = new List<AttachmentList>();
                    // With more than 100 entries the bar's Maximum becomes the entry count, so
                    // Value can follow index. With 100 or fewer entries Maximum is left as it was.
                    if (entries.Count > 100)
                        progressBar.Maximum = entries.Count;
                    // Reads positions 1 through Count inclusive with GetNthEntry.
                    for (int index = 1; index <= entries.Count; index++)
                    {
                        // Entries past position 1000 are never read. At index 1001 a message is
                        // shown and the loop ends, and rows already added stay in place.
                        if (index > 1000)
                        {
                            MessageBox.Show("Only 1000 mails should be converted. You need to buy full version", "Information");
                            break;
                        }
                        // Any exception inside one entry is swallowed by the empty catch below.
                        // That entry gets no row, and the loop moves on to the next index.
                        try
                        {
                            attachmentNames = "";
                            // Each entry starts from empty values, so items it lacks stay empty.
                            from = "";
                            subject = "";
                            dates = "";
                            startDate = "";
                            endDate = "";
                            startTimeZone = "";
                            endTimeZone = "";
                            NotesViewEntry entry = entries.GetNthEntry(index);
                            NotesDocument document = entry.Document;
                            // document.Items comes back as an untyped array of NotesItem and is
                            // walked by position.
                            Array itemArray = (Array)document.Items;
                            for (int i = 0; i < itemArray.Length; i++)
                            {
                                NotesItem item = (NotesItem)itemArray.GetValue(i);

                                // Names are compared by exact, case-sensitive equality. If a name
                                // occurs twice, the value read last is kept.
                                if (item.Name == "From")
                                {
                                    from = item.Text;
                                }
                                if (item.Name == "SendTo")
                                {
                                    _ = item.Text;
                                }

                                if (item.Name == "Subject")
                                {
                                    subject = item.Text;

                                }
                                // dates and startDate both keep the raw _StartDateTime text,
                                // because this reader does no date parsing.
                                if (item.Name == "_StartDateTime")
                                {
                                    dates = item.Text;
                                    startDate = dates;
                                }

                                if (item.Name == "_EndDateTime")
                                {
                                    endDate = item.Text;
                                }
                                if (item.Name == "_StartTZone")
                                {
                                    startTimeZone = item.Text;
                                }
                                if (item.Name == "_EndTZone")
                                {
                                    endTimeZone = item.Text;
                                }
                                attList = new List<AttachmentList>();
                                if (document.HasEmbedded)
                                {
                                    object[] allItems = (object[])document.Items;
                                    foreach (NotesItem fileItem in allItems)
                                    {
                                        // Each "$FILE" item names one stored attachment, and its
                                        // first value is the file name used both for lookup and
                                        // for saving.
                                        if (fileItem.Name.Equals("$FILE"))
                                        {
                                            object[] fileValues = (object[])fileItem.Values;
                                            attachmentNames = attachmentNames + fileValues[0].ToString() + Environment.NewLine;
                                            string fileName = fileValues[0].ToString();

                                            // The folder is plain concatenation with no separator
                                            // added. With attachmentFolder "C:\Out\" and index 7
                                            // it is "C:\Out\7", and CreateDirectory does nothing
                                            // if the folder already exists.
                                            string folderPath = attachmentFolder + index.ToString();
                                            System.IO.Directory.CreateDirectory(folderPath);

                                            // Path.GetFileName keeps only the last path segment of
                                            // the stored name, so "dir\report.pdf" is saved as
                                            // "report.pdf" inside the entry's folder.
                                            string filePath = folderPath + Path.DirectorySeparatorChar + Path.GetFileName(fileValues[0].ToString());
                                            AttachmentList attachment = new AttachmentList();
                                            attachment.fileName = fileName;
                                            attachment.filepath = filePath;
                                            attList.Add(attachment);
                                            NotesEmbeddedObject embeddedObject = document.GetAttachment(fileValues[0].ToString());
                                            // Writes the attachment's bytes to filePath on disk.
                                            embeddedObject.ExtractFile(filePath);
                                        }
                                    }

                                }
                            }
                            itemNumber++;

                            // currentLink is a form field, not a local. The lambda passed to
                            // Invoke reads the field when it runs.
                            currentLink = new MailLinkList();
                            currentLink.itemno = itemNumber;
                            currentLink.from = from;
                            currentLink.subject = subject;
                            currentLink.body = body;
                            currentLink.dates = dates;
                            currentLink.startdate = startDate;
                            currentLink.enddate = endDate;
                            // The type label is looked up in the shared resource string table
                            // rather than written inline.
                            currentLink.item_type = ResourceStrings.StringTable.GetString(11008);
                            // List_Attachment is set only when at least one attachment was found.
                            // For "No" rows it keeps whatever default MailLinkList gives it.
                            if (attList.Count > 0)
                            {
                                currentLink.attachment = "Yes";
                                currentLink.List_Attachment = attList;
                            }
                            else
                            {
                                currentLink.attachment = "No";
                            }

                            currentLink.startdate_timezone = startTimeZone;
                            currentLink.enddate_timezone = endTimeZone;

                            mailLinks.Add(currentLink);
                            // Control.Invoke blocks until the UI thread has run AddObject, so
                            // currentLink still refers to this row when the lambda reads it. On
                            // the UI thread itself the row is added directly.
                            if (MailList.InvokeRequired)
                            {
                                MailList.Invoke(new MethodInvoker((() => MailList.AddObject(currentLink))));
                            }
                            else
                            {
                                MailList.AddObject(currentLink);
                            }
                            // Value is index, which never exceeds Count, so it stays within the
                            // Maximum set above whenever there are more than 100 entries.
                            progressBar.Value = index;

                        }
                        catch
                        {
                        }

                    }
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // The filter lets a ThreadAbortException skip this handler, so an aborted thread
                // shows no box. Other errors, such as one from opening the view, are shown and end
                // the reader.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works like ConvertPlainView but reads each named item directly, keeps SendTo and Body,
        /// parses dates and takes the end date from PostedDate. It does not reset mailLinks itself,
        /// so it appends to whatever the caller left there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertParsedView(string viewName)
        {
            try
            {
                if (database != null)
                {
                    NotesView view = database.GetView(viewName);
                    NotesViewEntryCollection entries = view.AllEntries;

                    string subject = "";
                    string body = "";
                    string sendTo = "";
                    string startTimeZone = "";
                    string endTimeZone = "";
                    string postedDate = "";
                    string startDate = "";
                    string attachmentNames = "";
                    string from = "";
                    int itemNumber = 0;

                    List<AttachmentList> attList = new List<AttachmentList>();
                    // The same progress-bar rule as the plain reader: Maximum changes only for
                    // more than 100 entries.
                    if (entries.Count > 100)
                        progressBar.Maximum = entries.Count;
                    for (int index = 1; index <= entries.Count; index++)
                    {
                        if (index > 1000)
                        {
                            // Again only positions 1 to 1000 are read. The message appears once,
                            // when index reaches 1001.
                            MessageBox.Show("Only 1000 mails should be converted. You need to buy full version", "Information");
                            break;
                        }
                        try
                        {
                            attachmentNames = "";
                            NotesViewEntry entry = entries.GetNthEntry(index);
                            NotesDocument document = entry.Document;
                            // GetItemText turns each GetItemValue result into a string. All the
                            // fields are refreshed for every entry.
                            from = GetItemText(document.GetItemValue("From"));
                            sendTo = GetItemText(document.GetItemValue("SendTo"));
                            subject = GetItemText(document.GetItemValue("Subject"));
                            startDate = GetItemText(document.GetItemValue("_StartDateTime"));
                            postedDate = GetItemText(document.GetItemValue("PostedDate"));
                            startTimeZone = GetItemText(document.GetItemValue("_StartTZone"));
                            endTimeZone = GetItemText(document.GetItemValue("_EndTZone"));
                            body = GetItemText(document.GetItemValue("Body"));
                            try
                            {
                                // Reduces a sender written with angle brackets to the part inside
                                // them, then cuts at the first "/". For example "Sales <box/Org>"
                                // captures "box/Org" and becomes "box". If the pattern does not
                                // match, Groups[1] is empty and from becomes "".
                                if (from.Contains("<"))
                                {
                                    Regex regexObj = new Regex(@"<([^)]+)>");
                                    var matchResults = regexObj.Match(from);
                                    from = matchResults.Groups[1].ToString();
                                    if (from.Contains("/"))
                                    {
                                        string[] Splittextfornested = Regex.Split(from, "/");
                                        from = Splittextfornested[0];
                                    }
                                }

                            }
                            catch
                            {

                            }
                            // A fresh list per entry, so each row owns its own attachment list.
                            attList = new List<AttachmentList>();
                            if (document.HasEmbedded)
                            {
                                // Each "$FILE" item names one attachment; the first value is the
                                // stored file name.
                                object[] allItems = (object[])document.Items;
                                foreach (NotesItem fileItem in allItems)
                                {
                                    if (fileItem.Name.Equals("$FILE"))
                                    {
                                        object[] fileValues = (object[])fileItem.Values;
                                        attachmentNames = attachmentNames + fileValues[0].ToString() + Environment.NewLine;
                                        string fileName = fileValues[0].ToString();

                                        // The folder is named by the loop index, so two entries
                                        // never share a folder even when the entry between them
                                        // was skipped.
                                        string folderPath = attachmentFolder + index.ToString();
                                        System.IO.Directory.CreateDirectory(folderPath);

                                        string filePath = folderPath + Path.DirectorySeparatorChar + Path.GetFileName(fileValues[0].ToString());
                                        AttachmentList attachment = new AttachmentList();
                                        attachment.fileName = fileName;
                                        attachment.filepath = filePath;
                                        attList.Add(attachment);
                                        NotesEmbeddedObject embeddedObject = document.GetAttachment(fileValues[0].ToString());
                                        embeddedObject.ExtractFile(filePath);
                                    }
                                }

                            }


                            // Counted only after the fields and attachments were read without
                            // throwing.
                            itemNumber++;

                            currentLink = new MailLinkList();
                            currentLink.itemno = itemNumber;
                            currentLink.from = from;
                            currentLink.locations = sendTo;
                            currentLink.subject = subject;
                            currentLink.body = body;
                            // DateTime.TryParse uses the current culture. Text it cannot read is
                            // kept as it is.
                            DateTime parsedDate;
                            // Each date is checked for empty text before parsing, so "" stays "".
                            // TryParse uses the current culture, and on success ToString writes
                            // the value back in that culture's default format.
                            if (startDate != "")
                            {
                                currentLink.dates = DateTime.TryParse(startDate, out parsedDate) ? parsedDate.ToString() : startDate;
                            }
                            else
                            {
                                currentLink.dates = startDate;
                            }
                            // startdate comes from the same _StartDateTime text as dates, so the
                            // two always match.
                            if (startDate != "")
                            {
                                currentLink.startdate = DateTime.TryParse(startDate, out parsedDate) ? parsedDate.ToString() : startDate;
                            }
                            else
                            {
                                currentLink.startdate = startDate;
                            }
                            if (postedDate != "")
                            {
                                // The end date comes from PostedDate, not from _EndDateTime, which
                                // this reader never reads.
                                currentLink.enddate = DateTime.TryParse(postedDate, out parsedDate) ? parsedDate.ToString() : postedDate;
                            }
                            else
                            {
                                currentLink.enddate = postedDate;
                            }
                            // A different string-table entry from the plain reader, so rows from
                            // the two readers carry different type labels.
                            currentLink.item_type = ResourceStrings.StringTable.GetString(14164);
                            if (attList.Count > 0)
                            {
                                currentLink.attachment = "Yes";
                                currentLink.List_Attachment = attList;
                            }
                            else
                            {
                                currentLink.attachment = "No";
                            }
                            // Time zones are stored as the raw item text, with no conversion
                            // applied to the parsed dates.
                            currentLink.startdate_timezone = startTimeZone;
                            currentLink.enddate_timezone = endTimeZone;

                            // Added to mailLinks first and then shown, with the same blocking
                            // Invoke as in the plain reader so the field still holds this row.
                            mailLinks.Add(currentLink);
                            if (MailList.InvokeRequired)
                            {
                                MailList.Invoke(new MethodInvoker((() => MailList.AddObject(currentLink))));
                            }
                            else
                            {
                                MailList.AddObject(currentLink);
                            }
                            // Within range for the same reason as in the plain reader, since index
                            // never passes Count.
                            progressBar.Value = index;

                        }
                        catch
                        {
                        }

                    }
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // As in the plain reader, only errors that are not thread aborts reach the user as
                // a message box.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
