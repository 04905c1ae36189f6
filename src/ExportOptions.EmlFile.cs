/*
 * Writes a mail message to a MIME file from fields passed as plain strings, reads a text file
 * while dropping NUL characters, and turns HTML into rough plain text using a fixed series of
 * regular-expression replacements. The message writer fills in the headers first, then adds one
 * child part per attachment file, then the body part, and saves the result in one call at the end.
 * The three methods use no fields, and none of them calls another.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace NSFtoEMLConverter
{
    public partial class ExportOptions : Form
    {
        /// <summary>
        /// Builds the message in stages: recipients, senders, date, subject, attachments, then
        /// body. Each stage has its own try/catch, so a failing stage is skipped and the rest still
        /// run. The method returns null only when something outside those inner blocks throws,
        /// including the final save. The `reserved` argument is not read. NoInlining stops the JIT
        /// from inlining the method, so it keeps its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string write2EmlMsg(string filePath, string reserved, string body, string bodyFormat, string attachments, string from, string to, string date, string subject)
        {
            string attachmentName = "";
            try
            {
                // Creates a new Mime instance.
                Mime mailMessage = new Mime();

                // Create a MimeEntity representing the main content of the message.
                MimeEntity mainPart = mailMessage.MainEntity;

                // The To list is always created, so a message with no recipients still gets an
                // empty list.
                mainPart.To = new AddressList();
                to = to.Trim();
                if (to != "")
                {
                    // If any entry throws, the recipients added before it stay and the rest of the
                    // list is skipped.
                    try
                    {
                        // ";" has no regex meaning here, so the split is literal. ";;" or a
                        // trailing ";" produce empty entries, which the next test skips.
                        string[] recipients = Regex.Split(to, ";");
                        foreach (string recipient in recipients)
                        {
                            if (recipient != "")
                            {
                                string[] recipientParts = Regex.Split(recipient, "<");
                                int partCount = 0;
                                string displayName = "";
                                string address = "";
                                partCount = recipientParts.Length;
                                if (partCount == 1)
                                {
                                    mainPart.To.Add(new MailboxAddress(recipient));
                                }
                                else
                                {
                                    if (partCount > 1)
                                    {
                                        displayName = recipientParts[0];
                                        address = recipientParts[1];
                                        string cleanedAddress = address.Replace(">", "");
                                        address = cleanedAddress;
                                    }
                                    if (displayName == address)
                                    {
                                        mainPart.To.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        mainPart.To.Add(new MailboxAddress(displayName, address));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // The empty test runs before trimming, so a whitespace-only value passes, trims to
                // "", and adds nothing, leaving From as an empty list. A null value also passes:
                // the list is created and then Trim throws, which the inner catch swallows.
                if (from != "")
                {
                    try
                    {
                        mainPart.From = new AddressList();
                        from = from.Trim();
                        string[] senders = Regex.Split(from, ";");
                        foreach (string sender in senders)
                        {
                            if (sender != "")
                            {
                                string[] senderParts = Regex.Split(sender, "<");
                                int senderPartCount = 0;
                                senderPartCount = senderParts.Length;
                                if (senderPartCount == 1)
                                {
                                    // Unlike the To handling, a bare sender is passed as both the
                                    // name and the address.
                                    mainPart.From.Add(new MailboxAddress(sender, sender));
                                }
                                else
                                {
                                    string senderName = "";
                                    string senderAddress = "";
                                    if (senderPartCount > 1)
                                    {
                                        senderName = senderParts[0];
                                        senderAddress = senderParts[1];
                                        string cleanedSenderAddress = senderAddress.Replace(">", "");
                                        senderAddress = cleanedSenderAddress;
                                    }
                                    if (senderName == senderAddress)
                                    {
                                        mainPart.From.Add(new MailboxAddress(senderName, senderName));
                                    }
                                    else
                                    {
                                        mainPart.From.Add(new MailboxAddress(senderName, senderAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                if (date != null && date != "")
                {
                    try
                    {
                        // Convert.ToDateTime parses with the current culture. A value it cannot
                        // parse leaves the Date header unset.
                        mainPart.Date = Convert.ToDateTime(date);
                    }
                    catch { }
                }

                // An empty subject is still assigned. Only null leaves the header untouched.
                if (subject != null)
                {
                    mainPart.Subject = subject;
                }


                // A file that cannot be read is left out; the attachments after it and the body
                // below are still added.
                try
                {
                    // Mark the part as multipart/mixed
                    mainPart.ContentType = MediaType_enum.Multipart_mixed;
                    // The main part is already multipart/mixed here, even when no attachment
                    // follows.
                    if (attachments != "")
                    {
                        // The separator "~EMLINE~" contains no regex metacharacters, so it splits
                        // literally. Empty pieces from doubled or trailing separators are skipped.
                        string[] attachmentPaths = Regex.Split(attachments, "~EMLINE~");
                        foreach (string attachmentPath in attachmentPaths)
                        {
                            if (attachmentPath != "")
                            {
                                // The name after the last directory separator sets both the image
                                // test below and the file name stored in the part.
                                attachmentName = Path.GetFileName(attachmentPath);
                                // Add secondary entity - attachment in our case.

                                MimeEntity attachmentPart = mainPart.ChildEntities.Add();

                                // Octet-stream stays in place only when no image extension
                                // matches.
                                attachmentPart.ContentType = MediaType_enum.Application_octet_stream;

                                // The extension test looks at the end of the file name only.
                                // ".jpeg" does not end in ".jpg", so the two branches never
                                // overlap.
                                if (attachmentName.ToLower().EndsWith(".gif"))
                                {
                                // ".gif", ".jpg" and ".bmp" get the generic image type, while
                                // ".jpeg" and ".tiff" get specific ones. All five are marked
                                // inline. ToLower makes the test ignore case, so "PHOTO.JPG"
                                // matches.
                                attachmentPart.ContentType = MediaType_enum.Image;
                                attachmentPart.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentName.ToLower().EndsWith(".jpg"))
                                {
                                    attachmentPart.ContentType = MediaType_enum.Image;
                                    attachmentPart.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentName.ToLower().EndsWith(".jpeg"))
                                {
                                    attachmentPart.ContentType = MediaType_enum.Image_jpeg;
                                    attachmentPart.ContentDisposition = ContentDisposition_enum.Inline;
                                } 
                                else if (attachmentName.ToLower().EndsWith(".bmp"))
                                {
                                    attachmentPart.ContentType = MediaType_enum.Image;
                                    attachmentPart.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentName.ToLower().EndsWith(".tiff"))
                                {
                                    // ".tif" does not end in ".tiff", so such a file stays an
                                    // octet-stream attachment.
                                    attachmentPart.ContentType = MediaType_enum.Image_tiff;
                                    attachmentPart.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else {
                                attachmentPart.ContentDisposition = ContentDisposition_enum.Attachment;
                                }
                                // Every attachment, image or not, is Base64 encoded.
                                attachmentPart.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentPart.ContentDisposition_FileName = attachmentName;
                                try
                                {
                                    attachmentPart.DataFromFile(attachmentPath);
                                }
                                catch
                                {
                                    // Removing the part keeps an entity with a type but no data
                                    // out of the message.
                                    mainPart.ChildEntities.Remove(attachmentPart);
                                }
                            }
                        }
                    }
                }
                catch { }

                // The body is added after the attachments, so it is always the last child part.
                try
                {
                    // Create body of the message.
                    MimeEntity bodyPart = mainPart.ChildEntities.Add();
                    // The format test is exact and case-sensitive. With any value other than
                    // "text" or "html", the part is still added, but nothing is set on it here.
                    if (bodyFormat == "text")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_plain;
                        // Quoted-printable keeps ASCII text readable while encoding other bytes.
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = body;
                    }

                    else if (bodyFormat == "html")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_html;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = body;
                    }
                }
                catch { }

                // Save the message.
                mailMessage.ToFile(filePath);

            }
            catch
            {
                // No file was saved, so no path is returned.
                return null;
            }
            // On success the caller gets back the same path it passed in.
            return filePath;
        }

        /// <summary>
        /// Returns the whole file as one string with every U+0000 character removed. NoInlining
        /// keeps the method as its own frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadTextFile(string filePath)
        {
            // With byte-order-mark detection on, a UTF-16 or UTF-32 mark at the start of the file
            // overrides the UTF-8 default.
            StreamReader reader = new StreamReader(filePath, Encoding.UTF8, true);
            string content = "";
            char currentChar;
            while (!reader.EndOfStream)
            {
                currentChar = (char)reader.Read();
                
                // "A\0B" becomes "AB". ASCII text stored as UTF-16 with no mark decodes as UTF-8
                // into letters each followed by NUL, and this test drops those NULs.
                if (Convert.ToInt32(currentChar) != 0)
                {
                    content = content + currentChar;
               
                }
            }
            reader.Close();
            reader.Dispose();
            return content;
        }

        /// <summary>
        /// Removes line breaks, tabs and a set of tags by pattern, with no HTML parser. Only the
        /// tags go: text between `&lt;script&gt;` and `&lt;/script&gt;`, or between style tags,
        /// stays in the result. source must not be null, since Replace on null throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public string ConvertHtmlToText(string source)
        {
            string result;

            // CRLF is removed before lone CR so each pair is removed once. A lone "\n" is not
            // touched by these three steps.
            result = source.Replace("\r\n", "");
            result = result.Replace("\r", "");
            // Tabs are deleted, not turned into spaces, so "a\tb" becomes "ab".
            result = result.Replace("\t", string.Empty);
            // After this step the text holds no line breaks, and each run of spaces is one space.
            result = Regex.Replace(result,
                                  @"( )+", " ");

            // Remove the header (prepare first by clearing attributes)
            result = Regex.Replace(result,
                     @"<( )*head([^>])*>", "", RegexOptions.IgnoreCase);
            // This removes the closing html tag and the literal "<, html>". The opening-head
            // pattern just above also matches any tag whose name starts with "head".
            result = Regex.Replace(result,
                     @"(<( )*(/)( )*html( )*>)|(<, html>)", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                     @"(<( )*(/)( )*head( )*>)|(<head>)", "", RegexOptions.IgnoreCase);

            // remove all scripts (prepare first by clearing attributes)
            result = Regex.Replace(result,
                     @"<( )*script([^>])*>", "",
                     RegexOptions.IgnoreCase);
            // This removes only the closing script tag. The opening pattern above also catches
            // `<script />`, because "/" matches `[^>]`.
            result = Regex.Replace(result,
                     @"<( )*/( )*script( )*>", "",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                 @"<( )*script( )*/( )*>", "",
                     RegexOptions.IgnoreCase);

            // remove all styles (prepare first by clearing attributes)
            result = Regex.Replace(result,
                     @"<( )*style([^>])*>", "",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                     @"<( )*/( )*style( )*>", "",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                     @"<( )*style( )*/( )*>", "",
                     RegexOptions.IgnoreCase);

            // Only opening td tags are removed here. Closing `</td>` tags are left in place.
            result = Regex.Replace(result,
                     @"<( )*td([^>])*>", "",
                     RegexOptions.IgnoreCase);

            // Only the slashed form such as `<br/>` or `<br />` matches. A plain `<br>` is left.
            result = Regex.Replace(result,
                     @"<( )*br( )*/( )*>", "",
                     RegexOptions.IgnoreCase);

            result = Regex.Replace(result,
                     @"<( )*li( )*/( )*>", "",
                     RegexOptions.IgnoreCase);
            // Opening div tags go. Closing `</div>` tags do not match, because "/" comes before
            // the name.
            result = Regex.Replace(result,
                     @"<( )*div([^>])*>", "",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result,
                     @"<( )*tr([^>])*>", "",
                     RegexOptions.IgnoreCase);
            // This matches any tag whose name begins with "p", so `<pre>` and `<param ...>` are
            // removed too.
            result = Regex.Replace(result,
                     @"<( )*p([^>])*>", "",
                     RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*table( )*border(^>])*>", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*tbody( )*([^>])*>", "", RegexOptions.IgnoreCase);
            // A comment with ">" inside, such as `<!-- a > b -->`, does not match and stays.
            result = Regex.Replace(result, @"<!--[^>]*-->", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<( )*width( )*([^>]*)>", "<", RegexOptions.IgnoreCase);
            // Matching ignores case and starts at any "mso", in markup or in text.
            result = Regex.Replace(result, @":( )*mso( )*([^>]*)>", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @":( )*mso( )*([^>]*)>", "", RegexOptions.IgnoreCase); 
            // The greedy run stops at the last ";" before the next ">". For `<span
            // style="mso-a:1;color:red;">x`, everything from "mso" through "red;" is removed,
            // leaving `<span style="">x`.
            result = Regex.Replace(result, @"( )*mso( )*([^>]*);", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, "<", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, ">", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"( )*mso( )*([^>]*);", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"( )*mso( )*([^>]*)>", "", RegexOptions.IgnoreCase);
            // With no trailing character required, this removes everything from "mso" up to the
            // next ">" or the end of the text.
            result = Regex.Replace(result, @"( )*mso( )*([^>]*)", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"( )*mso( )*([^>]*)>", "", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"( )*mso( )*([^>]*)>", "", RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"( )*\r*th( )*([^>]*)>", "", RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"( )*(top)( )*(maxLevelmid)( )*(oef)( )*([^>]*)[^>]", "", RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"( )*(dsply block row)( )*(maxLevelmid)( )*([^>]*)[^>]", string.Empty, RegexOptions.IgnoreCase);
            // Removals can leave spaces side by side, so runs of spaces are collapsed to one
            // again.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"( )+", " ", RegexOptions.IgnoreCase);
            string aRotate = @"~rin~";
            string rotatedBody = @"~din~";

            // The bound re-reads result.Length, which shrinks as markers are replaced. In the
            // first pass every "~rin~" becomes ">" and every "~din~" becomes "<", so
            // "a~din~b~rin~" turns into "a<b>".
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(aRotate, ">");
                result = result.Replace(rotatedBody, "<");
                aRotate = aRotate + ">";
                rotatedBody = rotatedBody + "<";
            }
            return result;
        }

    }
}
