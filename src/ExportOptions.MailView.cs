/*
 * Converts the entries of one Notes view into exported messages. For each row, the Body item's
 * MIME tree is walked into an HTML string and a plain-text string. The subject, sender and
 * recipients are read, and each $FILE attachment is extracted into a folder for that row. Each
 * message is then written as EML through write2EmlMsg, and exportFormat decides what happens to
 * that EML. It may be kept, appended to a per-view text file, or handed to AddMail. It may also be
 * parsed back with Mime.Parse and rebuilt as an Aspose MapiMessage saved as .msg or .html. The
 * method uses the form's fields database, exportFormat, currentItemName, tempPath, cancelFlag and
 * SoftwareAs. Progress and status updates go through Control.Invoke, which runs them on the thread
 * that owns those controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Reflection;

namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        //Export Notes view into Eml/Outlook MessageFormat

        void ExportView(String viewName)
        {
            // val holds the MIME headers of the row's message when it has a MIME body; it is
            // reset per row, so a row without MIME has none.
            String val = "";
            // Set again for every row before any write: "html" when the cleaned HTML body is
            // non-empty, otherwise "text" with the plain body put in its place. write2EmlMsg
            // receives this value together with bodyContent.
            String bodyType = "html";
            // Declared outside the try so the finally block can close it. A cancel return or an
            // exception in the middle of the loop still releases the text file. A closed
            // StreamWriter can be closed again without error, so the close after the loop and the
            // one in finally do not clash.
            System.IO.StreamWriter txtFileOptn = null;
            // Holds the view's full entry collection. Both reads of each row, first for the body
            // and then for the headers, fetch the same entry by its position in this collection.
            Domino.NotesViewEntryCollection notesViewAllEntriesCollection = null;
            try
            {
                // With no open database the method does nothing: no file is created, and the
                // progress bar and status label are left as they are.
                if (database != null)
                {
                    int rowCount = 0;
                    // The view is looked up by the name passed in. Its AllEntries collection
                    // drives the entire loop below.
                    Domino.NotesView notesView = database.GetView(viewName);
                    List<AttachmentList> attchmentList = new List<AttachmentList>();
                    notesViewAllEntriesCollection = notesView.AllEntries;
                    if (notesViewAllEntriesCollection.Count > 100)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = notesViewAllEntriesCollection.Count; }));
                    }
                    // Each view counts its rows from zero, so the bar's Value stays within its
                    // Maximum when several folders are exported one after another.
                    progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = 0; }));
                    if (SoftwareAs != "demo")
                    {
                        if (notesViewAllEntriesCollection.Count > 30) { rowCount = 30; } else { rowCount = notesViewAllEntriesCollection.Count; }
                    }
                    else
                    {
                        rowCount = notesViewAllEntriesCollection.Count;
                    }

                    // Text export opens a single .txt file per view, named after the view and
                    // placed in currentItemName. Every exported row is appended to it inside the
                    // loop, and it is closed after the loop.
                    if (exportFormat == "Text File")
                    {
                        String txtPath = currentItemName + @"\" + viewName + ".txt";
                        txtFileOptn = new System.IO.StreamWriter(txtPath);
                    }

                    // row starts at 1 and runs up to rowCount inclusive, because GetNthEntry
                    // counts positions from 1. The same row number also names the attachment
                    // folder and the "~row" suffix of output files. Two messages with the same
                    // subject therefore still get different file names.
                    for (int row = 1; row <= rowCount; row++)
                    {
                        // Cancelling returns at once; the text export's file is then closed by
                        // the finally block below.
                        if (cancelFlag == 1)
                        {
                            return;
                        }
                        // Per-row buffers start empty. If reading the body fails, the row is still
                        // exported, with empty body strings and no MIME headers.
                        val = "";
                        String bodyContent = "";
                        String htmlContent = "";
                        String textAsciiValue = "";
                        String textContent = "";

                        // Failures while reading the body show their message in a message box and
                        // are then ignored. Control moves on to the header and attachment step for
                        // the same row rather than skipping the row.
                        try
                        {
                            // Entries are fetched by position. A null entry leaves every body
                            // string empty.
                            Domino.NotesViewEntry notesViewEntry = notesViewAllEntriesCollection.GetNthEntry(row);
                            attchmentList = new List<AttachmentList>();


                            if (notesViewEntry != null)
                            {
                                Domino.NotesDocument notesDoc = notesViewEntry.Document;
                                // Only the item named "Body" is read as message content. A
                                // document without it keeps empty bodies and is exported with
                                // headers and attachments only.
                                Domino.NotesItem bodyItem = notesDoc.GetFirstItem("Body");
                                String codeasciivalue = "";
                                if (bodyItem != null)
                                {
                                    // A null result means the body is not stored as MIME. That
                                    // case goes to the else branch, which reads the item's Text
                                    // instead.
                                    Domino.NotesMIMEEntity MIMEEntity = bodyItem.GetMIMEEntity();
                                    if (MIMEEntity != null)
                                    {
                                        // The raw MIME header block of the top entity is kept in
                                        // val and passed to write2EmlMsg for every output format.
                                        val = MIMEEntity.Headers.ToString();

                                        // Only a top-level content type of "multipart" starts the
                                        // tree walk. Any other type, such as text, is handled as
                                        // one single part in the else branch.
                                        if (MIMEEntity.ContentType.ToLower().ToString() == "multipart")
                                        {
                                            // The walk starts at the first child, not at the
                                            // multipart container. The container itself adds no
                                            // content.
                                            Domino.NotesMIMEEntity childEntity = MIMEEntity.GetFirstChildEntity();

                                            while (childEntity != null)
                                            {
                                                // The encoding is compared through its string form.
                                                // Parts with 7-bit encoding go through
                                                // convertQptoText before cleanup. All other
                                                // encodings are used as ContentAsText returns them.
                                                if ((childEntity.Encoding).ToString() == "7-bit encoding")
                                                {
                                                    if (childEntity.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        // An HTML part is cleaned of quoted-printable
                                                        // leftovers: "=3D" becomes "=", and an "=" at the
                                                        // end of a line is removed together with the line
                                                        // break. For example, "a=3D=\r\nb" becomes "a=b".
                                                        // Several HTML parts are appended in walk order.
                                                        htmlContent = childEntity.ContentAsText;
                                                        htmlContent = convertQptoText(htmlContent);
                                                        htmlContent = htmlContent.Replace("=3D", "=");
                                                        htmlContent = htmlContent.Replace("=" + System.Environment.NewLine, "");
                                                        codeasciivalue = codeasciivalue + htmlContent;
                                                    }
                                                    else if (childEntity.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        // Plain parts are decoded with convertQptoText and
                                                        // appended to textAsciiValue. They only become the
                                                        // body when no HTML was collected.
                                                        htmlContent = childEntity.ContentAsText;
                                                        textAsciiValue = textAsciiValue + convertQptoText(htmlContent);
                                                    }
                                                }
                                                else
                                                {
                                                    // Parts that are not 7-bit get the same "=3D" and
                                                    // soft-line-break cleanup, but convertQptoText is
                                                    // not applied to them.
                                                    if (childEntity.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        htmlContent = childEntity.ContentAsText;
                                                        htmlContent = htmlContent.Replace("=3D", "=");
                                                        htmlContent = htmlContent.Replace("=" + System.Environment.NewLine, "");
                                                        codeasciivalue = codeasciivalue + htmlContent;
                                                    }
                                                    else if (childEntity.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        // Plain parts that are not 7-bit are appended to
                                                        // textAsciiValue exactly as returned.
                                                        textAsciiValue = textAsciiValue + childEntity.ContentAsText;
                                                    }
                                                }

                                                // Walks the MIME tree depth first: first child, else
                                                // next sibling, else the next sibling of the nearest
                                                // parent that has one.
                                                Domino.NotesMIMEEntity nextEntity = childEntity.GetFirstChildEntity();//Get first child
                                                // Example walk under a multipart root: A(multipart)
                                                // has children A1 and A2, followed by sibling B.
                                                // From A the walk goes to its first child A1, then
                                                // to A1's sibling A2. A2 has neither child nor
                                                // sibling, so the walk climbs to A and moves to A's
                                                // sibling B. B has neither child nor sibling, and
                                                // its parent, the root, has no sibling. The climb
                                                // then reaches a null parent and the loop ends.
                                                if (nextEntity == null)
                                                {
                                                    nextEntity = childEntity.GetNextSibling(); // Get sibling
                                                    if (nextEntity == null)
                                                    {
                                                        nextEntity = childEntity.GetParentEntity(); //go back to parent and then its sibling
                                                        // The climb goes up parent by parent until it finds
                                                        // one with a next sibling. It stops on null when it
                                                        // runs out of parents. That null ends the while loop
                                                        // above.
                                                        while (nextEntity != null && nextEntity.GetNextSibling() == null)
                                                        {
                                                            nextEntity = nextEntity.GetParentEntity();
                                                        }
                                                        {
                                                            if (nextEntity != null)
                                                            {
                                                                nextEntity = nextEntity.GetNextSibling();
                                                            }
                                                        }
                                                    }
                                                }

                                                // The loop ends as soon as the next entity is null,
                                                // so a part with no children or siblings is the last
                                                // part visited.
                                                childEntity = nextEntity;
                                            }
                                        }
                                        else
                                        {
                                            // A single-part body is handled here. HTML and plain
                                            // text are told apart by ContentSubType, the same way
                                            // as for the parts of a multipart body.
                                            if ((MIMEEntity.Encoding).ToString() == "7-bit encoding")
                                            {
                                                // Any exception while reading this part is
                                                // swallowed. Both bodies can then stay empty, which
                                                // triggers the fallback to bodyItem.Text further
                                                // down.
                                                try
                                                {
                                                    if (MIMEEntity.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        htmlContent = MIMEEntity.ContentAsText;
                                                        htmlContent = convertQptoText(htmlContent);
                                                        htmlContent = htmlContent.Replace("=3D", "=");
                                                        // Besides "=3D", a single-part HTML body also has
                                                        // "&#13;" entities removed. Soft line breaks are not
                                                        // stripped here, unlike in the multipart branch.
                                                        htmlContent = htmlContent.Replace("&#13;", "");
                                                        codeasciivalue = codeasciivalue + htmlContent;
                                                    }
                                                    else if (MIMEEntity.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        htmlContent = MIMEEntity.ContentAsText;
                                                        textAsciiValue = textAsciiValue + convertQptoText(htmlContent);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            else
                                            {

                                                try
                                                {
                                                    if (MIMEEntity.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        // An HTML body that is not 7-bit replaces
                                                        // codeasciivalue rather than appending to it.
                                                        // Nothing was collected before this point, so the
                                                        // result is the same.
                                                        codeasciivalue = MIMEEntity.ContentAsText;
                                                    }
                                                    else if (MIMEEntity.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        // Plain text that is not 7-bit is appended as
                                                        // returned, with no decoding.
                                                        textAsciiValue = textAsciiValue + MIMEEntity.ContentAsText;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            // Applies only to single-part MIME bodies. When
                                            // neither HTML nor plain text was found, the item's
                                            // Text is used as the HTML body instead. For example,
                                            // a body whose subtype is neither html nor plain ends
                                            // up here.
                                            if (codeasciivalue == "" && textAsciiValue == "") { codeasciivalue = bodyItem.Text; }
                                        }
                                    }
                                    else
                                    {
                                        // Errors from reading Text are swallowed, so the row
                                        // continues with an empty plain body.
                                        try
                                        {
                                            // Body items without MIME are read through Text; any
                                            // failure leaves the text empty and the row goes on.
                                            textAsciiValue = bodyItem.Text;

                                        }
                                        catch
                                        {


                                        }
                                    }
                                    if (SoftwareAs != "demo")
                                    {
                                        bodyContent = demoContenetHtml + codeasciivalue;
                                        textContent = demoContenetText + textAsciiValue;
                                    }
                                    else
                                    {
                                        bodyContent = codeasciivalue;
                                        textContent = textAsciiValue;
                                    }

                                }
                            }
                            notesViewEntry = null;
                        }
                        catch (Exception e) { MessageBox.Show(e.Message); }

                        //Display Subject(Email) Value

                        Domino.NotesViewEntry notesViewRecord = notesViewAllEntriesCollection.GetNthEntry(row);
                        // Header fields default to empty strings. A missing entry or a failed read
                        // still leaves usable arguments for write2EmlMsg and for the file name.
                        String messageSubject = "";
                        String ToMail = "";
                        String CCMail = "";
                        String FromMail = "";
                        String attachmentPaths = "";


                        // The entry is fetched again by the same position for the headers. If it
                        // is null, the header fields and attachment paths stay empty.
                        if (notesViewRecord != null)
                        {
                            try
                            {
                                Domino.NotesDocument notesViewDoc = notesViewRecord.Document;
                                // GetItemText turns each item's value into the string used for
                                // that header. The Subject value is also what names the output
                                // files.
                                messageSubject = GetItemText(notesViewDoc.GetItemValue("Subject"));



                                // The SendTo item supplies the To address passed to write2EmlMsg.
                                ToMail = GetItemText(notesViewDoc.GetItemValue("SendTo"));
                                GetItemText(notesViewDoc.GetItemValue("CopyTo"));
                                GetItemText(notesViewDoc.GetItemValue("BlindCopyTo"));
                                FromMail = GetItemText(notesViewDoc.GetItemValue("From"));
                                // The CC value is read from "copyTo" first. When that gives an
                                // empty or null string, it is read again from "CopyTo".
                                CCMail = GetItemText(notesViewDoc.GetItemValue("copyTo"));

                                if (CCMail == "" || CCMail == null)
                                {
                                    CCMail = GetItemText(notesViewDoc.GetItemValue("CopyTo"));
                                }
                                // Failures while reshaping the sender are ignored, and FromMail
                                // keeps whatever value it had at that point.
                                try
                                {
                                    // Senders in this form carry the address inside angle
                                    // brackets; the first bracketed text is kept, e.g. "Name
                                    // <a/O=ZALNETIA/OU=b>" keeps "a/O=ZALNETIA/OU=b", which the
                                    // next step cuts to "a".
                                    if (FromMail.Contains("<iNotes_DWA_Control>"))
                                    {
                                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\<(.*?)\>");
                                        System.Text.RegularExpressions.Match m = reg.Match(FromMail);
                                        // The regex takes the first text found between angle
                                        // brackets. If that is the marker itself, for example "x
                                        // <iNotes_DWA_Control>", the result is
                                        // "iNotes_DWA_Control".
                                        FromMail = m.Groups[1].ToString();
                                        if (FromMail.Contains("/O=ZALNETIA/OU="))
                                        {
                                            String[] stringSeparators = System.Text.RegularExpressions.Regex.Split(FromMail, "/O=ZALNETIA/OU=");
                                            // Only the part before the first separator is kept.
                                            // When the separator appears at the very start, the
                                            // result is an empty string.
                                            FromMail = stringSeparators[0];
                                        }


                                    }
                                }
                                catch { }
                                // Attachments are collected fresh for every row, so one message's
                                // files never carry into the next.
                                attachmentPaths = "";
                                attchmentList = new List<AttachmentList>();
                                // HasEmbedded gates the scan. Documents without embedded objects
                                // skip the item loop entirely.
                                if (notesViewDoc.HasEmbedded)
                                {
                                    // Items is cast to an object array and each element is used as
                                    // a NotesItem. Only items whose name equals "$FILE" exactly
                                    // are treated as attachments.
                                    object[] fileNames = (object[])notesViewDoc.Items;
                                    foreach (Domino.NotesItem Item in fileNames)
                                    {
                                        if (Item.Name.Equals("$FILE"))
                                        {
                                            // The first element of the item's Values supplies the
                                            // attachment name. That name is used for the output
                                            // path and again to look up the attachment with
                                            // GetAttachment.
                                            object[] fname = (object[])Item.Values;
                                            String FileName = fname[0].ToString();
                                            // The row number is appended straight onto tempPath
                                            // with no separator. For example, a tempPath of "X"
                                            // and row 3 give folder "X3". Each row gets its own
                                            // folder, so same-named files from different messages
                                            // do not overwrite each other.
                                            String tempPath1 = tempPath + row;
                                            System.IO.Directory.CreateDirectory(tempPath1);
                                            // Path.GetFileName keeps only the last segment of the
                                            // stored name. A name such as "dir\report.pdf" lands
                                            // as "report.pdf" in the row folder.
                                            String att = tempPath1 + @"\" + System.IO.Path.GetFileName(FileName);
                                            // The full path's directory must equal the row folder,
                                            // compared case-insensitively with any trailing
                                            // backslash trimmed. Otherwise the item is skipped
                                            // without being extracted. For example, a stored name
                                            // of ".." gives "folder\..", which resolves to the
                                            // parent folder and does not match.
                                            if (!String.Equals(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(att)), System.IO.Path.GetFullPath(tempPath1).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                                            {
                                                continue;
                                            }

                                            // Each extracted attachment is also recorded with its
                                            // original name and extraction path in attchmentList.
                                            // That list is recreated for every row.
                                            AttachmentList attachmentList = new AttachmentList();
                                            attachmentList.fileName = FileName;
                                            attachmentList.filepath = att;
                                            attchmentList.Add(attachmentList);


                                            (notesViewDoc.GetAttachment(fname[0].ToString())).ExtractFile(att);
                                            // Attachment paths are joined with "~EMLINE~" and each one
                                            // is followed by one, e.g. "a\x.pdf~EMLINE~a\y.doc~EMLINE~";
                                            // write2EmlMsg receives this single string.
                                            attachmentPaths = attachmentPaths + att + "~EMLINE~";
                                        }
                                    }
                                }
                            }
                            catch (Exception e) { MessageBox.Show(e.Message); }
                        }
                        notesViewRecord = null;

                        //body content
                        if (bodyContent.Length > 0)
                        {
                            // A non-empty HTML body wins over the plain one. Before use, a fixed
                            // set of tags and "=3D" sequences are removed from it. When no HTML
                            // was found, the plain text is sent as a "text" body instead.
                            bodyType = "html";
                            bodyContent = bodyContent.Replace("<br clear='all' />", "");
                            bodyContent = bodyContent.Replace("<font color=blue>", "");
                            bodyContent = bodyContent.Replace("=3D", "");
                            bodyContent = bodyContent.Replace("<br />", "");
                            bodyContent = bodyContent.Replace("<br style='page-break-before:always' />", "");
                            bodyContent = bodyContent.Replace("<this_link>", "");
                            bodyContent = bodyContent.Replace("</this_link>", "");
                            // Opening anchor tags are removed with a regex, while the text inside
                            // the link stays. For example, "<a href='u'>site</a>" becomes "site"
                            // once the "</a>" replacement below has also run.
                            bodyContent = System.Text.RegularExpressions.Regex.Replace(bodyContent, "<a href=[^>]*>", "");
                            bodyContent = bodyContent.Replace("</font>", "");
                            bodyContent = bodyContent.Replace("</a>", "");
                            bodyContent = bodyContent.Replace("<img align='top' custimg>", "");
                            bodyContent = bodyContent.Replace("<ol>", "");
                            bodyContent = bodyContent.Replace("</ol>", "");

                        }
                        else { bodyType = "text"; bodyContent = textContent; }
                        // Assigned only by the EML, Outlook and html branches. The status label
                        // shows it after each of those branches saves.
                        String path;
                        // exportFormat is compared against fixed strings and one resource string,
                        // in order. Exactly one branch runs per row, and a value matching none of
                        // them produces no output for the row.
                        if (exportFormat == "EML Files")
                        {

                            String subject = messageSubject;
                            // The cleaned subject, a "~" and the row number form the file name.
                            // For example, if cleaning leaves "Hi" for row 7, the file is
                            // "currentItemName\Hi~7.eml".
                            subject = RemoveSpecialCharacters(subject);
                            path = currentItemName + @"\" + subject + "~" + row + ".eml";
                            // Windows paths are limited to about 260 characters, so long names
                            // fall back to at most the first 50 characters of the cleaned
                            // subject.
                            if (path.Length > 250)
                            {
                                path = currentItemName + @"\" + subject.Substring(0, Math.Min(50, subject.Length)) + "~" + row + ".eml";
                            }
                            // Arguments are passed in this order: MIME headers, body, body type,
                            // the "~EMLINE~"-joined attachment paths, sender, To, CC and the
                            // unmodified subject.
                            write2EmlMsg(path, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = path; }));
                        }
                        else if (exportFormat == "Text File")
                        {

                            // The row is first written as a temporary EML, then read back and
                            // appended to the view's text file, and the temporary file is deleted
                            // afterwards.
                            String subject = messageSubject;
                            subject = RemoveSpecialCharacters(subject);
                            String path1 = tempPath + @"\" + subject + "~" + row + ".eml";
                            if (path1.Length > 250)
                            {
                                path1 = currentItemName + @"\" + subject.Substring(0, Math.Min(50, subject.Length)) + "~" + row + ".eml";
                            }
                            write2EmlMsg(path1, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);
                            // Each appended message is preceded by a line of "Export::" and the
                            // current local time. DateTime.ToString formats that time with the
                            // current culture.
                            String prefix = ("Export::" + System.DateTime.Now.ToString());
                            // The reader is closed right after ReadToEnd, which releases the file
                            // handle before the delete below.
                            System.IO.StreamReader ioFReader = new System.IO.StreamReader(path1);
                            String line = ioFReader.ReadToEnd();
                            ioFReader.Close();
                            // The prefix line, a line break, the full EML text and another line
                            // break are written in that order. Messages therefore follow one
                            // another in the single .txt file.
                            txtFileOptn.Write(prefix);
                            txtFileOptn.WriteLine();
                            txtFileOptn.Write(line);
                            txtFileOptn.WriteLine();
                            // The temporary EML is removed once its text has been copied, so only
                            // the .txt file remains for this format.
                            if (System.IO.File.Exists(path1))
                            {
                                System.IO.File.Delete(path1);
                            }
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = messageSubject; }));

                        }

                        else if (exportFormat == ResourceStrings.StringTable.GetString(23058))
                        {

                            // Every row reuses the same temporary file name, so each write2EmlMsg
                            // call overwrites the previous row's EML. AddMail receives the file
                            // path right after it is written.
                            String dummyEmlFile = tempPath + "newEmailEml.eml";
                            write2EmlMsg(dummyEmlFile, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);
                            AddMail(dummyEmlFile);
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = messageSubject; }));
                        }
                        else if (exportFormat == "Outlook MSG SUBJECT")
                        {
                            // The row is first rendered as EML into the shared temporary file.
                            // That file is then parsed and rebuilt as a MapiMessage, and the
                            // result is written to the per-row path built below.
                            String dummyEmlFile = tempPath + "newEmailEml.eml";
                            write2EmlMsg(dummyEmlFile, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);


                            String subject = messageSubject;
                            subject = RemoveSpecialCharacters(subject);
                            path = currentItemName + @"\" + subject + "~" + row + ".msg";
                            if (path.Length > 250)
                            {
                                path = currentItemName + @"\" + subject.Substring(0, Math.Min(50, subject.Length)) + "~" + row + ".msg";

                            }
                            try
                            {
                                // Parsing the EML just written means headers, attachments and body
                                // all come from the rendered message, not from the Notes document.
                                Mime eml;
                                eml = Mime.Parse(dummyEmlFile);
                                MimeEntity[] mimeEntity = eml.MimeEntities;
                                Aspose.Email.Mapi.MapiMessage msg = new Aspose.Email.Mapi.MapiMessage();


                                // Create MAPI MessageClasses object from email metadata
                                if (mimeEntity != null)
                                {

                                    try
                                    {
                                        // The header copy, the subject and the read flag share one
                                        // try block. A failure there only skips the remaining
                                        // steps of that block, and attachments and body are still
                                        // added.
                                        GetMessageHeader(eml, msg);
                                        messageSubject = eml.MainEntity.Subject;
                                        msg.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch { }

                                    // Parts without a ContentDisposition_FileName are not
                                    // attached. Each named part is added from Data, and if that
                                    // throws, it is tried once more from DataEncoded.
                                    int c = eml.Attachments.Length;
                                    for (int i = 0; i < c; i++)
                                    {
                                        if (eml.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].DataEncoded);
                                                }
                                                catch { }
                                            }
                                        }


                                    }
                                    try
                                    {
                                        // The body is chosen in this order: BodyHtml as HTML, then
                                        // BodyText, then the raw data of the MIME entities.
                                        // BodyText is saved as RTF when it contains the marker
                                        // text and as plain text otherwise.
                                        if (eml.BodyHtml != null)
                                        {
                                            msg.SetBodyContent(eml.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
                                        }
                                        else if (eml.BodyText != null)
                                        {
                                            if (eml.BodyText.Contains("DOC AutoGenerated .DO NOT CHANGE"))
                                            {
                                                msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.Rtf);
                                            }
                                            else { msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText); }

                                        }
                                        else
                                        {

                                            // In the last fallback every entity with Data is
                                            // converted by convertbytetoText and set as the body.
                                            // Each call sets the body again, so the last entity
                                            // with data decides the result.
                                            int noOfEntites = eml.MimeEntities.Length;

                                            if (noOfEntites > 0)
                                            {
                                                for (int j = 0; j < noOfEntites; j++)
                                                {
                                                    MimeEntity ml = eml.MimeEntities[j];
                                                    if (ml.Data != null)
                                                    {
                                                        byte[] data = ml.Data;
                                                        msg.SetBodyContent(convertbytetoText(data), Aspose.Email.Mapi.BodyContentType.PlainText);

                                                    }
                                                }
                                            }

                                        }
                                    }

                                    catch { }
                                }
                                msg.Save(path, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                            }
                            catch { }
                            // The status label shows the output path even when the conversion or
                            // save above failed silently.
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = path; }));

                        }
                        else if (exportFormat == "html")
                        {

                            // The html branch follows the same steps as the MSG branches: it
                            // writes the temporary EML, parses it and builds a MapiMessage. It
                            // differs only in the ".html" extension and the save type.
                            String dummyEmlFile = tempPath + "newEmailEml.eml";
                            write2EmlMsg(dummyEmlFile, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);


                            String subject = messageSubject;
                            subject = RemoveSpecialCharacters(subject);
                            path = currentItemName + @"\" + subject + "~" + row + ".html";

                            if (path.Length > 250)
                            {
                                path = currentItemName + @"\" + subject.Substring(0, Math.Min(50, subject.Length)) + "~" + row + ".html";

                            }
                            try
                            {
                                Mime eml;
                                eml = Mime.Parse(dummyEmlFile);
                                MimeEntity[] mimeEntity = eml.MimeEntities;
                                Aspose.Email.Mapi.MapiMessage msg = new Aspose.Email.Mapi.MapiMessage();


                                // Create MAPI MessageClasses object from email metadata
                                if (mimeEntity != null)
                                {

                                    try
                                    {
                                        GetMessageHeader(eml, msg);
                                        // This reassigns messageSubject from the parsed message.
                                        // The status label in this branch shows the path, so the
                                        // new subject is not shown.
                                        messageSubject = eml.MainEntity.Subject;
                                        msg.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch { }

                                    // Attachments are copied here the same way as in the MSG
                                    // branch: named parts only, Data first and DataEncoded as the
                                    // retry.
                                    int c = eml.Attachments.Length;
                                    for (int i = 0; i < c; i++)
                                    {
                                        if (eml.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].DataEncoded);
                                                }
                                                catch { }
                                            }
                                        }


                                    }
                                    try
                                    {
                                        // The body is chosen in the same order here: HTML, then
                                        // text (RTF when the marker is present), then the raw
                                        // entity data.
                                        if (eml.BodyHtml != null)
                                        {
                                            msg.SetBodyContent(eml.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
                                        }
                                        else if (eml.BodyText != null)
                                        {
                                            if (eml.BodyText.Contains("DOC AutoGenerated .DO NOT CHANGE"))
                                            {
                                                msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.Rtf);
                                            }
                                            else { msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText); }

                                        }
                                        else
                                        {

                                            int noOfEntites = eml.MimeEntities.Length;

                                            if (noOfEntites > 0)
                                            {
                                                for (int j = 0; j < noOfEntites; j++)
                                                {
                                                    MimeEntity ml = eml.MimeEntities[j];
                                                    if (ml.Data != null)
                                                    {
                                                        byte[] data = ml.Data;
                                                        msg.SetBodyContent(convertbytetoText(data), Aspose.Email.Mapi.BodyContentType.PlainText);

                                                    }
                                                }
                                            }

                                        }
                                    }

                                    catch { }
                                }
                                // The "html" format saves an ".html" file with HtmlFormat.
                                msg.Save(path, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                            }
                            catch { }
                            // Every failure inside the conversion is swallowed. The row still
                            // counts toward progress and the status label still shows its path.
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = path; }));

                        }

                        else if (exportFormat == "Outlook MSG Text")
                        {

                            // This format also passes through the shared temporary EML and a
                            // MapiMessage, and it is saved as a ".msg" file named after the
                            // cleaned subject and the row.
                            String dummyEmlFile = tempPath + "newEmailEml.eml";
                            write2EmlMsg(dummyEmlFile, val, bodyContent, bodyType, attachmentPaths, FromMail, ToMail, CCMail, messageSubject);


                            String subject = messageSubject;
                            subject = RemoveSpecialCharacters(subject);
                            // If the combined path exceeds 250 characters, the next step shortens
                            // the subject to at most 50 characters and keeps the "~row" suffix.
                            path = currentItemName + @"\" + subject + "~" + row + ".msg";
                            if (path.Length > 250)
                            {
                                path = currentItemName + @"\" + subject.Substring(0, Math.Min(50, subject.Length)) + "~" + row + ".msg";

                            }
                            try
                            {
                                Mime eml;
                                eml = Mime.Parse(dummyEmlFile);
                                MimeEntity[] mimeEntity = eml.MimeEntities;
                                Aspose.Email.Mapi.MapiMessage msg = new Aspose.Email.Mapi.MapiMessage();


                                // Create MAPI MessageClasses object from email metadata
                                if (mimeEntity != null)
                                {

                                    try
                                    {
                                        GetMessageHeader(eml, msg);
                                        messageSubject = eml.MainEntity.Subject;
                                        msg.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch { }

                                    int c = eml.Attachments.Length;
                                    for (int i = 0; i < c; i++)
                                    {
                                        if (eml.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    msg.Attachments.Add(eml.Attachments[i].ContentDisposition_FileName, eml.Attachments[i].DataEncoded);
                                                }
                                                catch { }
                                            }
                                        }


                                    }
                                    try
                                    {
                                        // The body is chosen in the same order as in the other
                                        // MapiMessage branches.
                                        if (eml.BodyHtml != null)
                                        {
                                            msg.SetBodyContent(eml.BodyHtml, Aspose.Email.Mapi.BodyContentType.Html);
                                        }
                                        else if (eml.BodyText != null)
                                        {
                                            if (eml.BodyText.Contains("DOC AutoGenerated .DO NOT CHANGE"))
                                            {
                                                msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.Rtf);
                                            }
                                            else { msg.SetBodyContent(eml.BodyText, Aspose.Email.Mapi.BodyContentType.PlainText); }

                                        }
                                        else
                                        {

                                            int noOfEntites = eml.MimeEntities.Length;

                                            if (noOfEntites > 0)
                                            {
                                                for (int j = 0; j < noOfEntites; j++)
                                                {
                                                    MimeEntity ml = eml.MimeEntities[j];
                                                    if (ml.Data != null)
                                                    {
                                                        byte[] data = ml.Data;
                                                        msg.SetBodyContent(convertbytetoText(data), Aspose.Email.Mapi.BodyContentType.PlainText);

                                                    }
                                                }
                                            }

                                        }
                                    }

                                    catch { }
                                }
                                // The message is saved with Aspose's DefaultMsgUnicode options.
                                msg.Save(path, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                            }
                            catch { }
                            statusLabel.Invoke(new MethodInvoker(delegate { statusLabel.Text = path; }));

                        }
                        // The bar advances by one after every processed row, whether or not its
                        // export succeeded. A cancelled row returns before reaching this point.
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = progressBar.Value + 1; }));


                    }
                    // The text file is closed as soon as the loop finishes. The finally block
                    // calls Close again, which has no further effect.
                    if (exportFormat == "Text File")
                    {
                        txtFileOptn.Close();
                    }
                    // Dropping the references to the view and its collection ends the method's use
                    // of those Domino objects.
                    notesView = null;
                    notesViewAllEntriesCollection = null;


                }


            }
            catch (Exception e) { MessageBox.Show(e.Message); }
            finally
            {
                // This runs on every exit, including a cancel return and a caught exception, so
                // the text file is always closed once it has been opened.
                if (txtFileOptn != null)
                {
                    txtFileOptn.Close();
                }
            }
        }
    }
}
