using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class ExportTests
    {
        internal const string Views =
            "<view name='Inbox'>" +
            "<document><item name='From'>Ann Lee &lt;ann@example.org&gt;</item>" +
            "<item name='SendTo'>Bob &lt;bob@example.org&gt;;cy@example.org</item>" +
            "<item name='CopyTo'>dee@example.org</item><item name='Subject'>Figures</item>" +
            "<item name='Body'><mime type='multipart' subtype='mixed'>" +
            "<mime type='text' subtype='html' encoding='7-bit encoding'>&lt;b class=3D\"x\"&gt;Hello=\n there&lt;/b&gt;</mime></mime></item>" +
            "<item name='$FILE' file='a.txt'>aGVsbG8=</item></document>" +
            "<document><item name='From'>cy@example.org</item><item name='SendTo'>bob@example.org</item>" +
            "<item name='Subject'>Plain</item><item name='Body'><mime type='text' subtype='plain'>Just text</mime></item></document>" +
            "</view>" +
            "<view name='Sent'><document><item name='From'>bob@example.org</item><item name='Subject'>Sent one</item>" +
            "<item name='Body'><mime type='text' subtype='plain'>Thanks</mime></item></document></view>";

        /// <summary>
        /// Loads the views, ticks the given folders, opens Export options and, as a user would,
        /// picks the format radio, browses to the destination, clicks Convert and, once the
        /// export is done, Cancel. Returns the messages shown.
        /// </summary>
        internal static List<string> Export(string views, string radio, string destination, params string[] ticked)
        {
            return Export(1, views, radio, destination, ticked);
        }

        /// <summary>As above, clicking Convert again after each finished export, conversions times in all.</summary>
        internal static List<string> Export(int conversions, string views, string radio, string destination, params string[] ticked)
        {
            string path = LoadTests.WriteDatabase(Ui.NewFolder(), views);
            Form1 form = Ui.OpenMainWindow();
            try
            {
                LoadTests.Load(form, path).Dispose();
                TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
                foreach (TreeNode node in tree.Nodes[0].Nodes)
                {
                    node.Checked = ticked.Contains(node.Text);
                }
                using (DialogAnswerer answerer = new DialogAnswerer())
                {
                    int step = 0;
                    int finished = 0;
                    DateTime deadline = DateTime.Now.AddSeconds(60);
                    answerer.OnOtherForm = dialog =>
                    {
                        ExportOptions export = dialog as ExportOptions;
                        if (export == null)
                        {
                            return;
                        }
                        if (step == 0)
                        {
                            step = 1;
                            Ui.Get<RadioButton>(export, radio).PerformClick();
                            Ui.Get<FolderBrowserDialog>(export, "folderBrowserDialog").SelectedPath = destination;
                            export.BeginInvoke(new MethodInvoker(Ui.Get<Button>(export, "browseButton").PerformClick));
                        }
                        else if (step == 1 && Ui.Get<TextBox>(export, "pathTextBox").Text == destination)
                        {
                            step = 2;
                            export.BeginInvoke(new MethodInvoker(Ui.Get<Button>(export, "buttonExport").PerformClick));
                        }
                        else if (step == 2 && answerer.Messages.Count(m => m == "[23306]") < conversions && answerer.Messages.Count(m => m == "[23306]") > finished && DateTime.Now < deadline)
                        {
                            finished++;
                            export.BeginInvoke(new MethodInvoker(Ui.Get<Button>(export, "buttonExport").PerformClick));
                        }
                        else if (step == 2 && (answerer.Messages.Count(m => m == "[23306]") >= conversions || answerer.Messages.Contains("[23252]") || DateTime.Now > deadline))
                        {
                            step = 3;
                            export.BeginInvoke(new MethodInvoker(Ui.Get<Button>(export, "closeButton").PerformClick));
                        }
                    };
                    Ui.Get<ToolStripButton>(form, "exportOptionsButton").PerformClick();
                    return answerer.Messages;
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void SaveAsEmlWritesOneMessageFileAMailOfTheTickedFolder()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            List<string> messages = Export(Views, "secondFormatRadio", destination, "Inbox");
            Assert.Contains("[23306]", messages);
            // The folder joins the destination, a hidden separator and the folder's path.
            string inbox = destination + "[12570]/Inbox";
            string[] files = Directory.GetFiles(inbox).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "Figures~1.eml", "Plain~2.eml" }, files.Select(Path.GetFileName));
            MimeKit.MimeMessage first = MimeKit.MimeMessage.Load(files[0]);
            Assert.Equal("Figures", first.Subject);
            Assert.Equal("ann@example.org", first.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "bob@example.org", "cy@example.org" }, first.To.Mailboxes.Select(m => m.Address));
            Assert.StartsWith("<HTML", first.HtmlBody);
            Assert.EndsWith("<b class=\"x\">Hello there</b>", first.HtmlBody);
            Assert.Equal("a.txt", first.Attachments.OfType<MimeKit.MimePart>().Single().FileName);
            Assert.False(Directory.Exists(destination + "[12570]/Sent"));
        }
    
        [Fact]
        public void SaveAsMboxWritesTheFolderIntoOneTextFile()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            Export(Views, "topRightRadio", destination, "Inbox");
            string text = File.ReadAllText(destination + "[12570]/Inbox/Inbox.txt");
            string[] parts = text.Split(new[] { "Export::" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Export::", text);
            Assert.Equal(2, parts.Length);
            Assert.Contains("Subject: Figures", parts[0]);
            Assert.Contains("Subject: Plain", parts[1]);
        }

        [Fact]
        public void SaveAsEmlxWritesLengthMessageAndPlist()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            Export(Views, "rightMiddleRadio", destination, "Inbox");
            byte[] file = File.ReadAllBytes(destination + "[12570]/Inbox/Figures~1.msg");
            string text = System.Text.Encoding.UTF8.GetString(file);
            int newline = text.IndexOf('\n');
            int length = int.Parse(text.Substring(0, newline));
            MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(new MemoryStream(file, newline + 1, length));
            Assert.Equal("Figures", message.Subject);
            Assert.Equal("a.txt", message.Attachments.OfType<MimeKit.MimePart>().Single().FileName);
            Assert.StartsWith("<?xml", System.Text.Encoding.UTF8.GetString(file, newline + 1 + length, file.Length - newline - 1 - length));
        }

        /// <summary>Exports the ticked folders of Views as Save As PST, with dates written in the named culture.</summary>
        private static List<string> ExportPst(string cultureName, string destination, params string[] ticked)
        {
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(cultureName);
            try
            {
                return Export(Views, "defaultFormatRadio", destination, ticked);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }

        [Fact]
        public void SaveAsPstWritesTheTickedFoldersIntoOneListing()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            // The name joins the date and time; under this culture they hold no "/".
            ExportPst("de-DE", destination, "Inbox", "Sent");
            string pst = Directory.GetFiles(Path.GetDirectoryName(destination)).Single(f => Path.GetFileName(f).StartsWith("out[12570][23068]"));
            XElement root = XDocument.Load(pst).Root;
            string[] folders = root.Elements("folder").Select(f => (string)f.Attribute("name")).ToArray();
            Assert.Equal(new[] { "[362]", "[23096]", "[23116]", "[23134]", "[23148]", "[23164]", "[23188]", "Inbox", "Sent" }, folders);
            XElement[] inbox = root.Elements("folder").Single(f => (string)f.Attribute("name") == "Inbox").Elements("message").ToArray();
            Assert.Equal(2, inbox.Length);
            Assert.Equal("Figures", (string)inbox[0].Attribute("subject"));
            Assert.Equal("Ann Lee", (string)inbox[0].Attribute("sender"));
            Assert.Equal(new[] { "bob@example.org", "cy@example.org" }, inbox[0].Elements("recipient").Select(r => (string)r.Attribute("address")));
            Assert.EndsWith("Hello there</b>", inbox[0].Element("body").Value);
            Assert.Equal("a.txt", (string)inbox[0].Elements("attachment").Single().Attribute("name"));
            Assert.Single(root.Elements("folder").Single(f => (string)f.Attribute("name") == "Sent").Elements("message"));
        }

        [Fact]
        public void APstThatCannotBeCreatedStopsTheExportWithItsError()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            // Under this culture the date in the PST's name holds "/", so the file cannot be made.
            List<string> messages = ExportPst("en-US", destination, "Inbox");
            Assert.Contains(messages, m => m.Contains("path"));
            Assert.DoesNotContain("[23306]", messages);
            Assert.Contains("[23252]", messages);
        }

        [Fact]
        public void ConvertAgainExportsAgainAndLinksKeepTheirText()
        {
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            string view = "<view name='Inbox'><document><item name='Subject'>Link</item><item name='From'>a@example.org</item>" +
                "<item name='Body'><mime type='text' subtype='html'>Visit &lt;a href=\"http://x.example\"&gt;our site&lt;/a&gt; now</mime></item></document></view>";
            List<string> messages = Export(2, view, "secondFormatRadio", destination, "Inbox");
            Assert.Equal(2, messages.Count(m => m == "[23306]"));
            string html = MimeKit.MimeMessage.Load(destination + "[12570]/Inbox/Link~1.eml").HtmlBody;
            Assert.EndsWith("Visit our site now", html);
        }

        [Fact]
        public void ADeepDestinationStillGetsEveryMessage()
        {
            string destination = Path.Combine(Ui.NewFolder(), new string('d', 200), "out");
            Directory.CreateDirectory(destination);
            List<string> messages = Export(Views, "secondFormatRadio", destination, "Inbox");
            Assert.Equal(new[] { "Figures~1.eml", "Plain~2.eml" }, Directory.GetFiles(destination + "[12570]/Inbox").Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("[23306]", messages);
        }

        [Fact]
        public void TheTrialExportsAtMostThirtyItemsAFolder()
        {
            string documents = string.Concat(Enumerable.Range(1, 31).Select(i =>
                "<document><item name='Subject'>Mail " + i + "</item><item name='From'>a@example.org</item></document>"));
            string destination = Path.Combine(Ui.NewFolder(), "out");
            Directory.CreateDirectory(destination);
            // Four folders: those after the first hundred items are exported whole as well.
            string[] folders = { "Inbox", "Sent", "Drafts", "Journal" };
            Export(string.Concat(folders.Select(f => "<view name='" + f + "'>" + documents + "</view>")), "secondFormatRadio", destination, folders);
            Assert.All(folders, f => Assert.Equal(30, Directory.GetFiles(destination + "[12570]/" + f).Length));
        }

        [Fact]
        public void TheDialogDoesNotOpenWhenTheFoldersHoldNothing()
        {
            string path = LoadTests.WriteDatabase(Ui.NewFolder(), "<view name='Inbox'/><view name='Sent'/>");
            Form1 form = Ui.OpenMainWindow();
            try
            {
                LoadTests.Load(form, path).Dispose();
                using (DialogAnswerer answerer = new DialogAnswerer())
                {
                    bool opened = false;
                    answerer.OnOtherForm = dialog => opened |= dialog is ExportOptions;
                    Ui.Get<ToolStripButton>(form, "exportOptionsButton").PerformClick();
                    Ui.Pump(300);
                    Assert.False(opened);
                    Assert.Contains("Empty folder, select non-empty folder", answerer.Messages);
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Theory]
        [InlineData("caf=C3=A9 =3D ok", "café = ok")]
        [InlineData("soft=\r\nbreak and =\nbare", "softbreak and bare")]
        [InlineData("a = b =ZZ end=", "a = b =ZZ end=")]
        public void QuotedPrintableTextIsDecoded(string encoded, string text)
        {
            encoded = encoded.Replace("\\r", "\r").Replace("\\n", "\n");
            Assert.Equal(text, Ui.Call(new ExportOptions(), "convertQptoText", encoded));
        }

        [Fact]
        public void MessageFilesSplitAddressesIntoNamesAndMailboxes()
        {
            string folder = Ui.NewFolder();
            string attachment = Path.Combine(folder, "a.txt");
            File.WriteAllText(attachment, "hello");
            string bitmap = Path.Combine(folder, "b.bmp");
            File.WriteAllText(bitmap, "BM");
            string eml = Path.Combine(folder, "m.eml");
            // A missing attachment is left out; the ones after it are still attached.
            string attachments = Path.Combine(folder, "missing.txt") + "~EMLINE~" + attachment + "~EMLINE~" + bitmap + "~EMLINE~";
            ExportOptions export = new ExportOptions();
            Assert.Equal(eml, Ui.Call(export, "write2EmlMsg", eml, "", "Body text", "text", attachments,
                "Ann Lee <ann@example.org>", " Bob <bob@example.org>;cy@example.org; ", "", "Hi"));
            // A file that cannot be written gives no path back.
            Assert.Null(Ui.Call(export, "write2EmlMsg", Path.Combine(folder, "no", "m.eml"), "", "x", "text", "", "a@example.org", "b@example.org", "", "Hi"));
            MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(eml);
            MimeKit.MailboxAddress sender = message.From.Mailboxes.Single();
            Assert.Equal("Ann Lee", sender.Name);
            Assert.Equal("ann@example.org", sender.Address);
            Assert.Equal(new[] { "Bob|bob@example.org", "|cy@example.org" }, message.To.Mailboxes.Select(m => m.Name + "|" + m.Address));
            Assert.Equal("Body text", message.TextBody);
            MimeKit.MimePart[] parts = message.BodyParts.OfType<MimeKit.MimePart>().Where(p => p.FileName != null).ToArray();
            Assert.Equal(new[] { "a.txt", "b.bmp" }, parts.Select(p => p.FileName));
            Assert.Equal("hello", new StreamReader(parts[0].Content.Open()).ReadToEnd());
            Assert.Equal("image/bmp", parts[1].ContentType.MimeType);
        }
    }
}
