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
        public void TasksAndContactsGoIntoTheListingWithTheirOwnFields()
        {
            string path = LoadTests.WriteDatabase(Ui.NewFolder(),
                "<view name='Tasks'><document><item name='Subject'>Call Ann</item><item name='DueDate'>2024-03-05</item></document>" +
                "<document><item name='Body'>No subject, no dates</item></document></view>" +
                // Contact items are named by hidden strings: full name, company, nickname, birthday.
                "<view name='People'><document><item name='[13230]'>Erin Example</item><item name='[12698]'>Example Ltd</item>" +
                "<item name='[12676]'>Ree</item></document>" +
                "<document><item name='[13230]'>Gil Gray</item><item name='[13172]'>some day</item></document></view>");
            Domino.NotesSession session = new Domino.NotesSession();
            session.Initialize("");
            ExportOptions export = new ExportOptions();
            export.Show();
            export.database = session.GetDatabase("", path, false);
            string pst = Path.Combine(Ui.NewFolder(), "out.pst");
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                using (PersonalStorage storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
                {
                    Ui.Set(export, "currentFolder", storage.RootFolder.AddSubFolder("Tasks"));
                    Ui.Call(export, "ExportTasksFromView", "Tasks");
                    Ui.Call(export, "ExportContactsFromView", "People");
                    Ui.Call(export, "ExportContactsFromView", "No such view");
                }
                // The contact whose birthday is no date and the missing view are reported, not
                // passed over unseen.
                Assert.Equal(2, answerer.Messages.Count);
            }
            export.Close();
            XElement folder = XDocument.Load(pst).Root.Element("folder");
            // The second task has no subject or due date of its own and takes none from the first.
            Assert.Equal(new[] { "Call Ann|2024-03-05T00:00:00", "|" },
                folder.Elements("task").Select(t => (string)t.Attribute("subject") + "|" + (string)t.Attribute("due")));
            // A contact keeps its full name beside its company.
            XElement contact = folder.Elements("contact").Single();
            Assert.Equal("Erin Example", (string)contact.Attribute("name"));
            Assert.Equal("Example Ltd", (string)contact.Attribute("company"));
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
