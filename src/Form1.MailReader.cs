/*
 * Reads the entries of one named view in the open Domino database, up to 1000 of them, and turns
 * each into a MailLinkList record with sender, recipients, subject, date, HTML body, plain body
 * and attachments. convert_to_eml takes the body text from the Body item's MIME tree, decoding
 * Base64 parts through DecodeBase64. It reads header items through GetItemText and extracts each
 * $FILE attachment into a numbered subfolder of attachmentFolder. Each record goes to the shared
 * mailLinks list and to the MailList control, and the status label and progress bar are updated.
 * The form's database, attachmentFolder, mailLinks and controls must be set up before the call.
 * CollectMimeText gathers text from a MIME tree with a shorter walk, and BlankText always returns
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Domino;
using Microsoft.Win32;
using Welbelix;
using System.Data.SqlClient;
using NSFtoEMLConverter;
using System.IO;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using NSFtoEMLConverter;
using System.Security.Principal;


namespace NSFtoEMLConverter
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Takes the view name s. Entry i of that view, counted from 1, becomes the record with
        /// itemno i, and its attachments go under attachmentFolder plus i.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void convert_to_eml(string s)
        {

            // Any exception that escapes a message's own handlers ends the whole read and is shown.
            // Messages added so far stay in mailLinks and the list.
            try
            {

                // Starts each read with a fresh mailLinks list. An empty list is kept as it is,
                // and the MailList control is not cleared here.
                if (mailLinks.Count > 0)
                {
                    mailLinks = new List<MailLinkList>();
                }

                // With no database open, nothing is read and the method returns after the reset
                // above.
                if (database != null)
                {
                    // Any exception from the view lookup or from reading its entries reaches the
                    // outer handler and is shown in a message box.
                    NotesView view = database.GetView(s);

                    // Holds the attachments of the current entry. It is replaced with a new list
                    // whenever an entry's document is read for headers.
                    List<AttachmentList> attList = new List<AttachmentList>();

                    NotesViewEntryCollection coll = view.AllEntries;

                    // Maximum is only set for views with more than 100 entries. Smaller views keep
                    // whatever Maximum the bar already has.
                    if (coll.Count > 100)
                    {
                        progressBar.Maximum = coll.Count;
                    }

                    // Notes view entries are numbered from 1, so GetNthEntry runs from 1 through
                    // Count inclusive.
                    for (Int32 i = 1; i <= coll.Count; i++)
                    {
                        // Reading stops at the 1001st entry after a message is shown, so a view of
                        // 1500 entries yields records 1 to 1000.
                        if (i > 1000)
                        {
                            MessageBox.Show(AppConstants.message_created_with_trail, AppConstants.message_selfcreated_only);
                            break;
                        }

                        // The body buffers are reset for each entry, so no text carries over from
                        // the previous message.
                        string htmlBody = "";
                        String itmValue = "";
                        string body = "";
                        string plain_body = "";
                        string plain_text = "";
                        // Body reading has its own handler. A failure here leaves body and
                        // plain_text empty, but the header pass and the record below still run for
                        // this entry.
                        try
                        {
                            NotesViewEntry viewEntry1 = coll.GetNthEntry(i);
                            if (viewEntry1 != null)
                            {

                                var doc1 = viewEntry1.Document;
                                var item_body = doc1.GetFirstItem("Body");

                                if (item_body != null)
                                {

                                    NotesMIMEEntity mime = item_body.GetMIMEEntity();
                                    if (mime != null)
                                    {
                                        // Only a top-level multipart/mixed entity gets the full
                                        // tree walk, compared case-insensitively. Every other
                                        // content type is read from the top entity alone in the
                                        // else branch.
                                        if ((mime.ContentType + "/" + mime.ContentSubType).ToLower() == "multipart/mixed")
                                        {

                                            NotesMIMEEntity aux;
                                            for (NotesMIMEEntity current = mime.GetFirstChildEntity(); current != null; current = aux)
                                            {
                                                // Parts reported with Base64 encoding are treated as
                                                // still encoded and decoded to UTF-8 text. Parts
                                                // with other encodings use ContentAsText as it is.
                                                if (current.Encoding.ToString() == "Base64")
                                                {
                                                    if (current.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        itmValue = current.ContentAsText;
                                                        itmValue = DecodeBase64(itmValue);
                                                        // Lines beginning with "--0__=" plus
                                                        // creater_code_decode are first turned into
                                                        // secret_code. The next line then removes each
                                                        // secret_code followed by a newline, which strips
                                                        // those lines from the HTML.
                                                        itmValue = itmValue.Replace("--0__=" + AppConstants.creater_code_decode, AppConstants.secret_code);
                                                        itmValue = itmValue.Replace(AppConstants.secret_code + Environment.NewLine, "");
                                                        // HTML parts are appended, so a message with two
                                                        // HTML parts gets both in walk order.
                                                        htmlBody += itmValue;
                                                    }
                                                    else if (current.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        itmValue = current.ContentAsText;
                                                        // Plain parts are appended the same way, so several
                                                        // text parts end up joined with no separator.
                                                        plain_body += DecodeBase64(itmValue);
                                                    }
                                                }
                                                else if (current.ContentSubType.ToLower().ToString() == "html")
                                                {
                                                    itmValue = current.ContentAsText;
                                                    itmValue = itmValue.Replace("--0__=" + AppConstants.creater_code_decode, AppConstants.secret_code);
                                                    itmValue = itmValue.Replace(AppConstants.secret_code + Environment.NewLine, "");
                                                    htmlBody += itmValue;
                                                }
                                                else if (current.ContentSubType.ToLower().ToString() == "plain")
                                                {
                                                    plain_body += current.ContentAsText;
                                                }

                                                // Walk the MIME tree depth first: go to the first
                                                // child, else the next sibling, else the next sibling
                                                // of the nearest parent that has one.
                                                aux = current.GetFirstChildEntity();
                                                if (aux == null)
                                                {
                                                    aux = current.GetNextSibling();
                                                    if (aux == null)
                                                    {
                                                        aux = current.GetParentEntity();
                                                        // Climbs while the ancestor has no next sibling.
                                                        // Example: root children A and B, where A has one
                                                        // child A1. The walk visits A, then A1. A1 has no
                                                        // child or sibling, so it climbs to A, which has
                                                        // sibling B, and B is next. When no ancestor has a
                                                        // sibling, aux ends up null and the loop stops.
                                                        while (aux != null && aux.GetNextSibling() == null)
                                                        {
                                                            aux = aux.GetParentEntity();
                                                        }
                                                        if (aux != null)
                                                        {
                                                            aux = aux.GetNextSibling();
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // This is a single-part body, so only the top entity
                                            // itself is examined.
                                            if (mime.Encoding.ToString() == "Base64")
                                            {
                                                try
                                                {
                                                    if (mime.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        itmValue = mime.ContentAsText;
                                                        itmValue = DecodeBase64(itmValue);
                                                        itmValue = itmValue.Replace("--0__=" + AppConstants.creater_code_decode, AppConstants.secret_code);
                                                        // Unlike the first marker, lines with
                                                        // creater_code_decode_new are removed outright with
                                                        // no newline match.
                                                        itmValue = itmValue.Replace("--0__=" + AppConstants.creater_code_decode_new, "");
                                                        htmlBody += itmValue;
                                                    }
                                                    else if (mime.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        itmValue = mime.ContentAsText;
                                                        plain_body += DecodeBase64(itmValue);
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
                                                    if (mime.ContentSubType.ToLower().ToString() == "html")
                                                    {
                                                        // This assigns instead of appending. htmlBody is
                                                        // still empty at this point because it is reset per
                                                        // entry.
                                                        htmlBody = mime.ContentAsText;
                                                    }
                                                    else if (mime.ContentSubType.ToLower().ToString() == "plain")
                                                    {
                                                        plain_body += mime.ContentAsText;
                                                    }

                                                }
                                                catch (Exception)
                                                {


                                                }
                                            }
                                            // If the top entity was neither html nor plain, or
                                            // reading it failed, the item's Text is used as the
                                            // HTML body.
                                            if (htmlBody == "" && plain_body == "")
                                                htmlBody = item_body.Text;

                                        }

                                    }
                                    else
                                    {
                                        try
                                        {
                                            // A Body item without MIME is read as rich text
                                            // through its Text. Any failure here leaves
                                            // plain_body empty.
                                            plain_body = item_body.Text;
                                        }
                                        catch { }
                                    }
                                    // Only these two copies reach the record; the working buffers
                                    // are not used after this point.
                                    body = htmlBody;
                                    plain_text = plain_body;

                                }

                            }

                            viewEntry1 = null;
                        }

                        catch (Exception)
                        {


                        }

                        // The entry is fetched again for the header pass, so headers and
                        // attachments are read even when the body pass above threw.
                        NotesViewEntry viewEntry = coll.GetNthEntry(i);

                        // These defaults stay empty when the entry is null or when reading fails
                        // before a field is assigned.
                        string subj = "", from = "", to = "", cc = "", bcc = "", dates = "";
                        string strAttach = "";

                        if (viewEntry != null)
                        {
                            try
                            {
                                var doc = viewEntry.Document;

                                // GetItemText returns only the first value, so a SendTo with three
                                // recipients yields just the first one.
                                subj = GetItemText(doc.GetItemValue("Subject"));
                                to = GetItemText(doc.GetItemValue("SendTo"));
                                cc = GetItemText(doc.GetItemValue("CopyTo"));
                                bcc = GetItemText(doc.GetItemValue("Bcc"));

                                from = GetItemText(doc.GetItemValue("From"));
                                dates = GetItemText(doc.GetItemValue("DisplayDate"));
                                try
                                {
                                    // When From contains split_half, it is replaced by capture
                                    // group 1 of patterns. If the match fails, that group's value
                                    // is an empty string, so from becomes empty. Any error keeps
                                    // from as it stood at that moment.
                                    if (from.Contains(AppConstants.split_half))
                                    {
                                        var r = new Regex(AppConstants.patterns);
                                        var m = r.Match(from);
                                        from = m.Groups[1].ToString();
                                        if (from.Contains(AppConstants.keyval))
                                        {
                                            // Only the text before the first keyval is kept.
                                            string[] _split_half = Regex.Split(from, AppConstants.keyval);
                                            from = _split_half[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }


                                // An empty or null DisplayDate falls back to the document's
                                // PostedDate, so dates is not left blank.
                                if ((dates == "") || (dates == null))
                                {
                                    dates = GetItemText(doc.GetItemValue("PostedDate"));
                                }

                                // Both are reset per entry so attachments from the previous
                                // message are not attached to this one.
                                strAttach = "";
                                attList = new List<AttachmentList>();

                                if (doc.HasEmbedded)
                                {
                                    // Every item is cast to NotesItem and checked by name; only
                                    // documents flagged HasEmbedded get this scan.
                                    Object[] item = (Object[])doc.Items;
                                    foreach (NotesItem item1 in item)
                                    {
                                        // Equals is case-sensitive, so only items named exactly
                                        // "$FILE" count as attachments.
                                        if (item1.Name.Equals("$FILE"))
                                        {
                                            // The first value of a $FILE item is taken as the
                                            // attachment's file name.
                                            Object[] att = (Object[])item1.Values;
                                            strAttach = strAttach + att[0].ToString() + Environment.NewLine;
                                            string strFileNamepath = att[0].ToString();
                                            // Here i is concatenated directly, with no separator
                                            // added, so attachmentFolder needs its own trailing
                                            // separator. For example, "C:\out\" and 7 give
                                            // "C:\out\7". CreateDirectory does nothing if the
                                            // folder already exists.
                                            string _dir = attachmentFolder + i.ToString();
                                            System.IO.Directory.CreateDirectory(_dir);
                                            string strFileName = _dir + AppConstants.path_increment + Path.GetFileName(att[0].ToString());
                                            // dirFull is normalised to end in exactly one
                                            // separator, so "C:\out\70\a.pdf" does not pass as
                                            // lying inside "C:\out\7".
                                            string dirFull = Path.GetFullPath(_dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                            // A file name that resolves outside the entry's folder
                                            // is neither listed nor extracted.
                                            if (!Path.GetFullPath(strFileName).StartsWith(dirFull, StringComparison.OrdinalIgnoreCase))
                                            {
                                                continue;
                                            }
                                            // The attachment is listed before ExtractFile runs. If
                                            // extraction throws, the catch below ends this entry's
                                            // item scan, and the entries listed so far are kept.
                                            AttachmentList _structAttach = new AttachmentList();
                                            _structAttach.fileName = strFileNamepath;
                                            _structAttach.filepath = strFileName;
                                            attList.Add(_structAttach);
                                            doc.GetAttachment(att[0].ToString()).ExtractFile(strFileName);

                                        }
                                    }

                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        viewEntry = null;

                        // A record is built for every entry number, even when the entry was null
                        // or every read failed. In that case it has empty fields.
                        MailLinkList mail_node = new MailLinkList();

                        mail_node.itemno = i;
                        mail_node.from = from;
                        mail_node.to = to;
                        mail_node.cc = cc;
                        mail_node.bcc = bcc;
                        mail_node.subject = subj;                    
                        mail_node.body = body;
                        mail_node.plainbody = plain_text;
                        mail_node.dates = dates;
                        // Every record gets type_IPM_NOTE, whatever kind of document the entry
                        // holds.
                        mail_node.item_type = AppConstants.type_IPM_NOTE;

                        // List_Attachment is only assigned when at least one attachment was
                        // listed; otherwise only the val_no flag is set.
                        if (attList.Count > 0)
                        {
                            mail_node.attachment = AppConstants.val_yes;
                            mail_node.List_Attachment = attList;
                        }
                        else
                        {
                            mail_node.attachment = AppConstants.val_no;
                        }

                        // The record is stored before the UI updates, so mailLinks already holds
                        // it if an update below throws.
                        mailLinks.Add(mail_node);

                        // Conversion may run off the UI thread. List and status updates are
                        // marshalled with Invoke, and the status label is checked through
                        // folderTreeView because it lives on the same form thread.
                        if (MailList.InvokeRequired)
                            MailList.Invoke((MethodInvoker)delegate { MailList.AddObject(mail_node); });
                        else
                            MailList.AddObject(mail_node);

                        if (folderTreeView.InvokeRequired)
                            folderTreeView.Invoke((MethodInvoker)delegate { statusLabel.Text = AppConstants.memo_reading + subj + " ..."; });
                        else
                            statusLabel.Text = AppConstants.memo_reading + subj + " ...";

                        // Progress is the 1-based entry number, so it equals Count after the last
                        // entry is read.
                        progressBar.Value = i;




                    }
                }

            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                MessageBox.Show(ex.Message);
            }

        }


        /// <summary>
        /// Convert.FromBase64String throws FormatException on malformed input. Callers catch that,
        /// and the decoded bytes are read as UTF-8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecodeBase64(string encoded)
        {
            byte[] data = Convert.FromBase64String(encoded);
            return Encoding.UTF8.GetString(data);
        }


        /// <summary>
        /// Plain parts are always appended, each followed by a newline. An HTML part is used only
        /// while nothing has been gathered yet. Example: with children A (plain) and B (html), the
        /// result is A's text plus a newline, and B is skipped. Subtype comparison here is
        /// case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CollectMimeText(NotesMIMEEntity mime)
        {
            string text = "";
            NotesMIMEEntity next;
            for (NotesMIMEEntity current = mime.GetFirstChildEntity(); current != null; current = next)
            {
                if (current.ContentSubType == "plain")
                {
                    text = text + current.ContentAsText + Environment.NewLine;
                }
                if (text == "" && current.ContentSubType == "html")
                {
                    text = text + current.ContentAsText + Environment.NewLine;
                }

                next = current.GetFirstChildEntity();
                if (next == null)
                {
                    next = current.GetNextSibling();
                    if (next == null)
                    {
                        next = current.GetParentEntity();
                        // Only one level is climbed. After a leaf two levels deep whose parent has
                        // no next sibling, next becomes null and the walk ends.
                        if (next != null)
                        {
                            next = next.GetNextSibling();
                        }
                    }
                }
            }
            return text;
        }


        /// <summary>
        /// The argument is ignored; the result is always the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BlankText(string text)
        {
            string result = "";
            return result;
        }


        /// <summary>
        /// Domino item values arrive as object arrays, and only element 0 is returned as text. A
        /// null value gives AppConstants.null_type. A non-array value throws InvalidCastException,
        /// and an empty array throws IndexOutOfRangeException; callers above catch both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static String GetItemText(object item)
        {

            if (item == null)
                return AppConstants.null_type;


            Type t = item.GetType();
            object[] arr = (object[])(item);
            return arr[0].ToString();

        }

    }


}
