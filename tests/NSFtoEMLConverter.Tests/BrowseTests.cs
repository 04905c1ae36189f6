using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class BrowseTests
    {
        private const string Views =
            "<view name='Inbox'>" +
            "<document><item name='From'>Ann &lt;ann@example.org&gt;</item>" +
            "<item name='SendTo'><value>bob@example.org</value><value>cy@example.org</value></item>" +
            "<item name='CopyTo'>dee@example.org</item><item name='Subject'>Figures</item>" +
            "<item name='DisplayDate'>2024-03-04 09:15</item>" +
            "<item name='Body'><mime type='multipart' subtype='mixed'>" +
            "<mime type='text' subtype='plain' encoding='Base64'>SGVsbG8gQm9i</mime>" +
            "<mime type='multipart' subtype='alternative'><mime type='text' subtype='html' encoding='Base64'>PGI+SGVsbG88L2I+</mime></mime>" +
            "</mime></item>" +
            "<item name='$FILE' file='a.txt'>aGVsbG8=</item></document>" +
            "<document><item name='From'>cy@example.org</item><item name='Subject'>No body</item></document>" +
            "<document><item name='From'>dee@example.org</item><item name='Subject'>Trip</item>" +
            "<item name='Body'>Tickets booked for Tuesday, seat 42.</item></document>" +
            "</view>" +
            "<view name='Calendar'><document><item name='From'>ann@example.org</item><item name='Subject'>Planning</item>" +
            "<item name='_StartDateTime'>2024-03-11 10:00</item><item name='_EndDateTime'>2024-03-11 11:00</item></document>" +
            "<document><item name='From'>ann@example.org</item><item name='$FILE' file='plan.txt'>aGVsbG8=</item></document></view>" +
            "<view name='Memos'><document><item name='From'>Fay &lt;CN=Fay Fox/O=Org&gt;</item><item name='Subject'>Move</item>" +
            "<item name='PostedDate'>2024-02-28 16:45</item><item name='$FILE' file='move.txt'>bW92ZQ==</item></document></view>" +
            "<view name='Sent'><document><item name='From'>bob@example.org</item><item name='SendTo'>ann@example.org</item>" +
            "<item name='PostedDate'>2024-03-01 08:00</item><item name='Body'><mime type='text' subtype='html'>" +
            "&lt;p&gt;See you at noon&lt;/p&gt;</mime></item></document></view>" +
            "<view name='Mail Threads'><document><item name='FullName'>Gil</item></document></view>";

        private static Form1 OpenLoaded()
        {
            string path = LoadTests.WriteDatabase(Ui.NewFolder(), Views);
            Form1 form = Ui.OpenMainWindow();
            LoadTests.Load(form, path).Dispose();
            return form;
        }

        /// <summary>Selects the folder node as a click would and waits for its rows.</summary>
        internal static MailLinkList[] Select(Form1 form, string folder, int rows)
        {
            TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folder);
            FastObjectListView list = Ui.Get<FastObjectListView>(form, "MailList");
            System.Threading.Thread loader = Ui.Get<System.Threading.Thread>(form, "loadThread");
            Ui.PumpUntil(() => !loader.IsAlive && tree.Enabled);
            Ui.Pump(100);
            Assert.Equal(rows, list.VirtualListSize);
            return Ui.Get<System.Collections.Generic.List<MailLinkList>>(form, "mailLinks").ToArray();
        }

        private static void Preview(Form1 form, int row)
        {
            FastObjectListView list = Ui.Get<FastObjectListView>(form, "MailList");
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(row);
            Ui.Pump(200);
        }

        [Fact]
        public void SelectingInboxListsItsMailsAndPreviewingOneFillsThePanes()
        {
            Form1 form = OpenLoaded();
            try
            {
                MailLinkList[] mails = Select(form, "Inbox", 3);
                MailLinkList first = mails[0];
                Assert.Equal("ann@example.org", first.from);
                Assert.Equal("bob@example.org", first.to);
                Assert.Equal("dee@example.org", first.cc);
                Assert.Equal("Figures", first.subject);
                Assert.Equal("2024-03-04 09:15", first.dates);
                Assert.Equal("<b>Hello</b>", first.body);
                Assert.Equal("Hello Bob", first.plainbody);
                Assert.Equal("Yes", first.attachment);
                Assert.Equal("hello", File.ReadAllText(first.List_Attachment.Single().filepath));

                Preview(form, 0);
                Assert.Equal("ann@example.org", Ui.Get<Label>(form, "row1ValueLabel").Text);
                Assert.Equal("Figures", Ui.Get<Label>(form, "row2ValueLabel").Text);
                Assert.Equal("bob@example.org", Ui.Get<Label>(form, "row3ValueLabel").Text);
                Assert.EndsWith("Hello Bob", Ui.Get<RichTextBox>(form, "textRichTextBox").Text);
                Assert.Equal("a.txt", Ui.Get<ListView>(form, "fileListView").Items.Cast<ListViewItem>().Single().Text);
                Assert.Equal("<b>Hello</b>", File.ReadAllText(Path.GetTempPath() + "[15830]"));

                // A body without MIME is a rich-text item, read as its text.
                Preview(form, 2);
                Assert.EndsWith("Tickets booked for Tuesday, seat 42.", Ui.Get<RichTextBox>(form, "textRichTextBox").Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void AMailWithoutABodyIsStillListed()
        {
            Form1 form = OpenLoaded();
            try
            {
                MailLinkList second = Select(form, "Inbox", 3)[1];
                Assert.Equal("No body", second.subject);
                Assert.Equal("", second.body);
                Assert.Equal("No", second.attachment);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void AMailWithoutADisplayDateOrTextPartShowsWhenItWasPostedAndItsHtmlAsText()
        {
            Form1 form = OpenLoaded();
            try
            {
                Assert.Equal("2024-03-01 08:00", Select(form, "Sent", 1).Single().dates);
                Preview(form, 0);
                Assert.Contains("See you at noon", Ui.Get<RichTextBox>(form, "textRichTextBox").Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void CalendarListsItsMeetingAndThePreviewShowsStartAndEnd()
        {
            Form1 form = OpenLoaded();
            try
            {
                MailLinkList[] meetings = Select(form, "Calendar", 2);
                MailLinkList meeting = meetings[0];
                Assert.Equal("Planning", meeting.subject);
                // The next meeting lacks a subject and dates: it shows none, not the first one's.
                Assert.Equal("", meetings[1].subject);
                Assert.Equal("", meetings[1].startdate);
                // Its attachment lands inside the meeting's own numbered folder.
                string file = meetings[1].List_Attachment.Single().filepath;
                Assert.Equal("2", Path.GetFileName(Path.GetDirectoryName(file)));
                Assert.Equal("hello", File.ReadAllText(file));
                Preview(form, 0);
                Assert.Equal("2024-03-11 10:00", Ui.Get<Label>(form, "sideValueLabel").Text);
                string details = Ui.Get<RichTextBox>(form, "textRichTextBox").Text;
                Assert.Contains("2024-03-11 10:00", details);
                Assert.Contains("2024-03-11 11:00", details);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void MemoAndMailViewsListThroughTheirOwnReaders()
        {
            Form1 form = OpenLoaded();
            try
            {
                MailLinkList memo = Select(form, "Memos", 1).Single();
                // The parsed reader keeps the address inside the brackets, cut at the first "/".
                Assert.Equal("CN=Fay Fox", memo.from);
                Assert.Equal(System.DateTime.Parse("2024-02-28 16:45").ToString(), memo.enddate);
                string file = memo.List_Attachment.Single().filepath;
                Assert.Equal("1", Path.GetFileName(Path.GetDirectoryName(file)));
                Assert.Equal("move", File.ReadAllText(file));
                MailLinkList contact = Select(form, "Mail Threads", 1).Single();
                Assert.Equal("[382]", contact.item_type);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void TickingAFolderTicksTheFoldersUnderIt()
        {
            Form1 form = OpenLoaded();
            try
            {
                TreeNode root = Ui.Get<TreeView>(form, "folderTreeView").Nodes[0];
                root.Checked = true;
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
                root.Checked = false;
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.False(n.Checked));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
