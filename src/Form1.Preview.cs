/*
 * Fills the preview pane whenever the selection in MailList changes. The selected object is cast
 * to MailLinkList, and its item_type is compared with four resource strings from
 * ResourceStrings.StringTable. The matching branch decides which fields go to the header labels
 * and what summary text goes to textRichTextBox. It also decides whether attachments are listed in
 * fileListView and whether an HTML page is written to the temp folder and shown in previewBrowser.
 * The form field attachmentFolder is reset to the temp path on every call, and every branch that
 * writes HTML uses the same file name, so each selection overwrites the previous page.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace NSFtoEMLConverter;

public partial class Form1 : Form
{
    /// <summary>
    /// NoInlining makes the JIT keep this handler as its own method and stack frame rather than
    /// folding it into a caller. The handler first clears fileListView, then picks one of four
    /// branches by item type. The branches do not all update the same controls, so any label, tab
    /// or browser page a branch skips keeps what an earlier selection put there.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MailList_SelectionChanged(object sender, EventArgs e)
    {
        // SelectedObject is the only input; the row data comes from the list control rather than
        // from an index into a separate collection.
        object selected = MailList.SelectedObject;
        // Without a selected object, nothing on the form is changed. The attachment list, labels
        // and browser keep showing the previous item.
        if (selected == null)
        {
            return;
        }

        string htmlBody = "";
        string plainBody = "";
        // attachmentFolder is a form field, so reassigning it here also changes it for any other
        // code in Form1 that reads it. The HTML preview path below is built from it by plain
        // concatenation, which relies on GetTempPath returning a path that ends in a separator.
        attachmentFolder = Path.GetTempPath();
        string details;
        string html = "";
        string itemType = "";
        // The list is cleared before the type check, so an item whose type matches no branch
        // leaves an empty attachment list and nothing else updated.
        fileListView.Items.Clear();
        // The cast throws if the selected row is not a MailLinkList; only a null selection is
        // filtered out before it.
        MailLinkList mail = (MailLinkList)selected;
        if (mail != null)
        {
            itemType = mail.item_type;
            // Item types are matched by exact, case-sensitive string equality with resource
            // strings. A value that differs in any character falls through every branch.
            if (itemType == ResourceStrings.StringTable.GetString(14164))
            {
                // details is built as one string of label-plus-value pairs. Each value is followed
                // by the GetString(14228) suffix, and one extra suffix is appended after the last
                // field.
                details = ResourceStrings.StringTable.GetString(15696);
                details = details + ResourceStrings.StringTable.GetString(754) + mail.from + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(15748) + mail.to + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(15760) + mail.subject + ResourceStrings.StringTable.GetString(14228);
                details += ResourceStrings.StringTable.GetString(14228);
                try
                {
                    // Any exception in this block, including a null List_Attachment or a failure
                    // inside AddFileIcon, is swallowed. Items already added stay in the list, the
                    // rest are skipped, and the preview still fills in.
                    if (mail.List_Attachment.Count > 0)
                    {
                        foreach (AttachmentList attachment in mail.List_Attachment)
                        {
                            // Each row is shown by fileName, and its image key comes from
                            // iconManager.AddFileIcon, which receives the attachment's filepath
                            // rather than its name.
                            fileListView.Items.Add(attachment.fileName, iconManager.AddFileIcon(attachment.filepath));
                        }
                    }
                }
                catch (Exception)
                {
                }

                // This branch is the only one that fills row3 to row5 with to, cc and bcc. The
                // other branches leave those labels as they were.
                row1ValueLabel.Text = mail.from;
                row2ValueLabel.Text = mail.subject;
                sideValueLabel.Text = mail.dates;
                row3ValueLabel.Text = mail.to;
                row4ValueLabel.Text = mail.cc;
                row5ValueLabel.Text = mail.bcc;
                // The text box first gets the header summary; the plain body is appended to it
                // after the HTML step begins.
                textRichTextBox.Text = details;
                htmlBody = mail.body;
                plainBody = mail.plainbody;
                // The HTML tab is selected by default and is only switched to the text tab later,
                // if the cleaned HTML body ends up as an empty string.
                previewTabControl.SelectedTab = previewTabPage;
                // The null-conditional call leaves htmlBody null when mail.body is null.
                // Everything below that needs the body text is then skipped.
                htmlBody = htmlBody?.Replace(ResourceStrings.StringTable.GetString(15810),
                    ResourceStrings.StringTable.GetString(15822));
                // Appending a null plainBody adds nothing, because string concatenation treats
                // null as empty.
                textRichTextBox.Text += plainBody;
                string htmlPath = attachmentFolder + ResourceStrings.StringTable.GetString(15830);
                // The writer is created before the null check, so the preview file is created or
                // truncated on every pass through this branch. A null body therefore leaves an
                // empty file for the browser to load.
                StreamWriter writer = new StreamWriter(htmlPath);
                if (htmlBody != null)
                {
                    // The replacements run in this fixed order, each on the output of the one
                    // before. A later pattern can match text that an earlier replacement produced
                    // or exposed, so reordering them can change the result.
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15860), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15870), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(14068), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15880), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15890), "");
                    // This is the only replacement in the chain that substitutes a resource string
                    // instead of removing the match.
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15900),
                        ResourceStrings.StringTable.GetString(15910));
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15916), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15926), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15936), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15946), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15956), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15966), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15976), "");
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(15986), "");
                    // This pattern only matches when the resource string is directly followed by
                    // Environment.NewLine. An occurrence with a different line ending, or none at
                    // all, is left in place.
                    htmlBody = htmlBody.Replace(ResourceStrings.StringTable.GetString(14078) + Environment.NewLine,
                        "");
                    // Only an empty plainBody triggers conversion from the cleaned HTML; a null
                    // plainBody skips it. The converted text is appended after any plain body
                    // already added, which is nothing in this case.
                    if (plainBody == "")
                    {
                        plainBody = ExportOptions.ConvertHtmlToText(htmlBody);
                        textRichTextBox.Text += plainBody;
                    }

                    // The cleaned body is written, not the original mail.body, so the browser
                    // shows the output of the replacement chain.
                    writer.Write(htmlBody);
                }

                // Closing the writer flushes the text and releases the file before the existence
                // check and navigation below. Without it, the browser could read a partly written
                // or locked file.
                writer.Close();
                // A null htmlBody does not equal "", so a missing body keeps the HTML tab selected
                // and shows the empty page written above.
                if (htmlBody == "")
                {
                    previewTabControl.SelectedTab = textTabPage;
                }

                if (File.Exists(htmlPath))
                {
                    // new Uri on an absolute local path produces a file URI, so the browser loads
                    // the temp file straight from disk.
                    previewBrowser.Url = new Uri(htmlPath);
                }
            }
            else if (itemType == ResourceStrings.StringTable.GetString(11008))
            {
                // The summary for this item type lists sender, subject, locations, start and end
                // dates, and both time zones. The HTML page built next shows the same fields
                // except the time zones, and adds the body.
                details = ResourceStrings.StringTable.GetString(15996);
                details = details + ResourceStrings.StringTable.GetString(754) + mail.from + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(15760) + mail.subject + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16052) + mail.locations + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16076) + mail.startdate + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16104) + mail.enddate + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16128) + mail.startdate_timezone +
                     ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16164) + mail.enddate_timezone +
                     ResourceStrings.StringTable.GetString(14228);
                details += ResourceStrings.StringTable.GetString(14228);
                // The page is assembled by concatenation. GetString(16412) closes every field
                // fragment and is appended once more at the end to close the page.
                html += ResourceStrings.StringTable.GetString(16196);
                html += ResourceStrings.StringTable.GetString(16306);
                // WebUtility.HtmlEncode escapes characters such as < and & in these field values,
                // so they appear as literal text in the page.
                html = html + ResourceStrings.StringTable.GetString(16382) + WebUtility.HtmlEncode(mail.from) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16424) + WebUtility.HtmlEncode(mail.subject) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16460) + WebUtility.HtmlEncode(mail.locations) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16498) + WebUtility.HtmlEncode(mail.startdate) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16540) + WebUtility.HtmlEncode(mail.enddate) +
                     ResourceStrings.StringTable.GetString(16412);
                // mail.body is inserted without HtmlEncode, so any markup it contains is rendered
                // by the browser instead of being shown as text.
                html = html + ResourceStrings.StringTable.GetString(16578) + mail.body +
                     ResourceStrings.StringTable.GetString(16412);
                html += ResourceStrings.StringTable.GetString(16412);
                try
                {
                    // Same swallow-all attachment loop as the first branch; a failure leaves only
                    // the icons added before it.
                    if (mail.List_Attachment.Count > 0)
                    {
                        foreach (AttachmentList attachment in mail.List_Attachment)
                        {
                            fileListView.Items.Add(attachment.fileName, iconManager.AddFileIcon(attachment.filepath));
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Only row1, row2 and the side label are set here. row3 to row5 keep the values
                // from whichever item last set them.
                row1ValueLabel.Text = mail.from;
                row2ValueLabel.Text = mail.subject;
                // For this type the side label shows startdate rather than the dates field used in
                // the first branch.
                sideValueLabel.Text = mail.startdate;
                textRichTextBox.Text = details;
                // The HTML tab is always chosen for this type, with no fallback to the text tab.
                previewTabControl.SelectedTab = previewTabPage;
                string htmlPath = attachmentFolder + ResourceStrings.StringTable.GetString(15830);
                // The same temp file name as the first branch is reused, so this write replaces
                // any earlier preview page.
                StreamWriter writer = new StreamWriter(htmlPath);
                writer.Write(html);
                writer.Close();
                // Navigation happens only after Close, for the same flushing reason as in the
                // first branch.
                if (File.Exists(htmlPath))
                {
                    previewBrowser.Url = new Uri(htmlPath);
                }
            }
            else if (itemType == ResourceStrings.StringTable.GetString(416))
            {
                // For this type the summary holds sender, subject, start and end date. The HTML
                // page repeats these as encoded fields and has no body section.
                details = ResourceStrings.StringTable.GetString(16632);
                details = details + ResourceStrings.StringTable.GetString(754) + mail.from + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(15760) + mail.subject + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16076) + mail.startdate + ResourceStrings.StringTable.GetString(14228);
                details = details + ResourceStrings.StringTable.GetString(16680) + mail.enddate + ResourceStrings.StringTable.GetString(14228);
                html += ResourceStrings.StringTable.GetString(16196);
                // The page opens with GetString(16196), like the previous branch, but uses its own
                // header and From label strings (16704, 16772). The subject and start-date labels
                // are shared with the previous branch.
                html += ResourceStrings.StringTable.GetString(16704);
                html = html + ResourceStrings.StringTable.GetString(16772) + WebUtility.HtmlEncode(mail.from) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16424) + WebUtility.HtmlEncode(mail.subject) +
                     ResourceStrings.StringTable.GetString(16412);
                html = html + ResourceStrings.StringTable.GetString(16498) + WebUtility.HtmlEncode(mail.startdate) +
                     ResourceStrings.StringTable.GetString(16412);
                // Unlike the previous branch, no extra GetString(16412) is appended after the last
                // field.
                html = html + ResourceStrings.StringTable.GetString(16802) + WebUtility.HtmlEncode(mail.enddate) +
                     ResourceStrings.StringTable.GetString(16412);
                try
                {
                    // Same swallow-all attachment loop; a null or failing attachment list does not
                    // stop the preview.
                    if (mail.List_Attachment.Count > 0)
                    {
                        foreach (AttachmentList attachment in mail.List_Attachment)
                        {
                            fileListView.Items.Add(attachment.fileName, iconManager.AddFileIcon(attachment.filepath));
                        }
                    }
                }
                catch (Exception)
                {
                }

                // The trailing suffix is added after the attachment loop here rather than before
                // it. The finished text is the same either way.
                details += ResourceStrings.StringTable.GetString(14228);
                row1ValueLabel.Text = mail.from;
                row2ValueLabel.Text = mail.subject;
                sideValueLabel.Text = mail.startdate;
                textRichTextBox.Text = details;
                // The text tab is selected even though an HTML page is written and loaded below,
                // so the page is only visible if the user switches tabs.
                previewTabControl.SelectedTab = textTabPage;
                string htmlPath = attachmentFolder + ResourceStrings.StringTable.GetString(15830);
                // Writing the page still replaces the shared temp file and navigates the browser,
                // even though the browser tab is not the one shown.
                StreamWriter writer = new StreamWriter(htmlPath);
                writer.Write(html);
                writer.Close();
                if (File.Exists(htmlPath))
                {
                    previewBrowser.Url = new Uri(htmlPath);
                }
            }
            else if (itemType == ResourceStrings.StringTable.GetString(382))
            {
                // This branch only builds a text summary. No labels, attachments or browser page
                // are updated, so the list stays cleared and the labels and browser keep the
                // previous item's content.
                details = ResourceStrings.StringTable.GetString(16874);
                // Each field is added only when it differs from the empty string. A null field
                // passes the test and is appended as a label with an empty value, because
                // concatenation treats null as empty.
                if (mail.ShortName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(16928) + mail.ShortName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.CompanyName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(16954) + mail.CompanyName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.JobTitle != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(16984) + mail.JobTitle +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Department != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17008) + mail.Department +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Location != "")
                {
                    // This label resource is also used for the locations line in the earlier
                    // branch, so both lines carry the same caption.
                    details = details + ResourceStrings.StringTable.GetString(16052) + mail.Location +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Comment != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17036) + mail.Comment +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Assistant != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17058) + mail.Assistant +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Manager != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17084) + mail.Manager +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Spouse != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17106) + mail.Spouse +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Children != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17126) + mail.Children +
                         ResourceStrings.StringTable.GetString(14228);
                }

                // The phone fields appear in this fixed order: office, office fax, cell,
                // PhoneNumber_6, PhoneNumber, home fax. Reordering these blocks changes the order
                // of the lines in the text box.
                if (mail.OfficePhoneNumber != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17150) + mail.OfficePhoneNumber +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeFAXPhoneNumber != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17192) + mail.OfficeFAXPhoneNumber +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.CellPhoneNumber != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17240) + mail.CellPhoneNumber +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.PhoneNumber_6 != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17278) + mail.PhoneNumber_6 +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.PhoneNumber != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17312) + mail.PhoneNumber +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.HomeFAXPhoneNumber != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17342) + mail.HomeFAXPhoneNumber +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.WebSite != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17386) + mail.WebSite +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeZIP != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17408) + mail.OfficeZIP +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeCountry != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17434) + mail.OfficeCountry +
                         ResourceStrings.StringTable.GetString(14228);
                }

                // Zip and country are appended with the same label resource, GetString(17468), so
                // both lines carry the same caption.
                if (mail.Zip != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17468) + mail.Zip +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.country != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17468) + mail.country +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Birthday != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17482) + mail.Birthday +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Form != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17506) + mail.Form +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.HomeAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17522) + mail.HomeAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.FullName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17552) + mail.FullName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.AreaCodeFromLoc != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17576) + mail.AreaCodeFromLoc +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MiscPhone1 != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17614) + mail.MiscPhone1 +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MiscPhone2 != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17642) + mail.MiscPhone2 +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MiscPhone3 != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17670) + mail.MiscPhone3 +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.PersPager != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17698) + mail.PersPager +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Anniversary != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17724) + mail.Anniversary +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.AltFullNameSort != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17754) + mail.AltFullNameSort +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MailDomain != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17792) + mail.MailDomain +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MailSystem != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17820) + mail.MailSystem +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.NameDisplayPref != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17848) + mail.NameDisplayPref +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Title != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17886) + mail.Title +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Suffix != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17904) + mail.Suffix +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.Categories != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17924) + mail.Categories +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeStreetAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17952) + mail.OfficeStreetAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeCity != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(17998) + mail.OfficeCity +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.OfficeState != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18026) + mail.OfficeState +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.StreetAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18056) + mail.StreetAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.City != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18090) + mail.City +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.State != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18106) + mail.State +
                         ResourceStrings.StringTable.GetString(14228);
                }

                // Name parts are added after the address fields rather than at the top, so first,
                // middle and last name appear near the end of the summary.
                if (mail.FirstName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18124) + mail.FirstName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MiddleInitial != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18150) + mail.MiddleInitial +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.LastName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18184) + mail.LastName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.MailAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18208) + mail.MailAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.AltFullName != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18238) + mail.AltFullName +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.AltFullNameLanguage != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18268) + mail.AltFullNameLanguage +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.InternetAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18314) + mail.InternetAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                if (mail.BusinessAddress != "")
                {
                    details = details + ResourceStrings.StringTable.GetString(18352) + mail.BusinessAddress +
                         ResourceStrings.StringTable.GetString(14228);
                }

                // The whole summary replaces the text box contents at once; nothing from the
                // previous selection's text is kept.
                textRichTextBox.Text = details;
                // This type switches to the text tab because it writes no HTML page; the browser
                // still shows whatever page was loaded last.
                previewTabControl.SelectedTab = textTabPage;
            }
        }
    }
}
