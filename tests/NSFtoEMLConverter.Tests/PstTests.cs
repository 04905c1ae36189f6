using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class PstTests
    {
        private static string WriteEml(string folder, string name, MimeKit.MimeEntity body)
        {
            MimeKit.MimeMessage message = new MimeKit.MimeMessage();
            message.From.Add(new MimeKit.MailboxAddress("", "ann@example.org"));
            message.To.Add(new MimeKit.MailboxAddress("Bob", "bob@example.org"));
            message.Cc.Add(new MimeKit.MailboxAddress("Cy", "cy@example.org"));
            message.Bcc.Add(new MimeKit.MailboxAddress("Dee", "dee@example.org"));
            message.Subject = name;
            message.Date = new DateTimeOffset(2024, 3, 4, 9, 15, 0, TimeSpan.Zero);
            message.Body = body;
            string path = Path.Combine(folder, name + ".eml");
            message.WriteTo(path);
            return path;
        }

        [Fact]
        public void MessageHeaderTakesSenderRecipientsSubjectAndDate()
        {
            string eml = WriteEml(Ui.NewFolder(), "Figures", new MimeKit.TextPart("plain") { Text = "x" });
            MapiMessage msg = new MapiMessage();
            new ExportOptions().GetMessageHeader(Mime.Parse(eml), msg);
            // A sender without a name takes its address as the name.
            Assert.Equal("ann@example.org", msg.SenderName);
            Assert.Equal("ann@example.org", msg.SentRepresentingName);
            Assert.Equal("Figures", msg.Subject);
            Assert.Equal(new[] { "MAPI_CC cy@example.org Cy", "MAPI_BCC dee@example.org Dee", "MAPI_TO bob@example.org Bob" },
                msg.Recipients.Select(r => r.RecipientType + " " + r.EmailAddress + " " + r.DisplayName));
            Assert.Equal(new DateTimeOffset(2024, 3, 4, 9, 15, 0, TimeSpan.Zero).LocalDateTime, msg.DeliveryTime);
        }

        [Fact]
        public void AddedMailsPreferHtmlThenTextAndKeepWordTextAsRtf()
        {
            string folder = Ui.NewFolder();
            MimeKit.Multipart both = new MimeKit.Multipart("alternative");
            both.Add(new MimeKit.TextPart("plain") { Text = "plain" });
            both.Add(new MimeKit.TextPart("html") { Text = "<b>html</b>" });
            string[] emls =
            {
                WriteEml(folder, "Both", both),
                WriteEml(folder, "Text", new MimeKit.TextPart("plain") { Text = "just text" }),
                WriteEml(folder, "Word", new MimeKit.TextPart("plain") { Text = "<!--[if gte mso 9]><![endif]-->" })
            };
            string pst = Path.Combine(folder, "out.pst");
            ExportOptions export = new ExportOptions();
            using (PersonalStorage storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
            {
                Ui.Set(export, "currentFolder", storage.RootFolder.AddSubFolder("Inbox"));
                foreach (string eml in emls)
                {
                    export.AddMail(eml);
                }
            }
            XElement[] bodies = XDocument.Load(pst).Descendants("message").Select(m => m.Element("body")).ToArray();
            Assert.Equal(new[] { "Html:<b>html</b>", "PlainText:just text", "Rtf:<!--[if gte mso 9]><![endif]-->" },
                bodies.Select(b => (string)b.Attribute("type") + ":" + b.Value.TrimEnd()));
        }
    }
}
