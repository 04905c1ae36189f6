using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class LoadTests
    {
        internal static string WriteDatabase(string folder, string views)
        {
            string path = Path.Combine(folder, "mail.nsf");
            File.WriteAllText(path, "<database>" + views + "</database>");
            return path;
        }

        /// <summary>Clicks Load, answers the file dialog with the path and the closing message box.</summary>
        internal static DialogAnswerer Load(Form1 form, string path)
        {
            DialogAnswerer answerer = new DialogAnswerer { FileToOpen = path };
            Ui.Get<ToolStripButton>(form, "loadButton").PerformClick();
            return answerer;
        }

        private static string[] Children(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void LoadShowsDefaultFoldersThenViewsUnderTheFileRoot()
        {
            string path = WriteDatabase(Ui.NewFolder(),
                "<view name='Follow Up'><document/></view>" +
                "<view name='($Trash)'><document/></view>" +
                "<view name='Inbox'><document/><document/></view>" +
                "<view name='inbox'/>" +
                "<view name='(Calendar Categories)'/>" +
                "<view name='Sent'><document/></view>" +
                "<view name='(Meetings)'/>");
            Form1 form = Ui.OpenMainWindow();
            try
            {
                using (DialogAnswerer answerer = Load(form, path))
                {
                    TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
                    Assert.Single(tree.Nodes);
                    Assert.Equal("mail.nsf", tree.Nodes[0].Text);
                    // Default folders by exact name come first, the other visible views after them,
                    // a parenthesised name without its parentheses.
                    Assert.Equal(new[] { "Inbox", "Sent", "Follow Up", "inbox", "Meetings" }, Children(tree.Nodes[0]));
                    Assert.Equal(2, ((FolderList)tree.Nodes[0].Nodes[0].Tag).record);
                    Assert.Equal("Inbox", ((FolderList)tree.Nodes[0].Nodes[0].Tag).foldername);
                    Assert.Contains("Folders Scanned Successfully", answerer.Messages);
                    Assert.True(form.Enabled);
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void LoadOfAFileThatIsNoDatabaseShowsItsErrorAndLeavesTheRoot()
        {
            string folder = Ui.NewFolder();
            string path = Path.Combine(folder, "broken.nsf");
            File.WriteAllText(path, "this is not a database");
            Form1 form = Ui.OpenMainWindow();
            try
            {
                using (DialogAnswerer answerer = Load(form, path))
                {
                    TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
                    Assert.Equal("broken.nsf", tree.Nodes[0].Text);
                    Assert.Empty(tree.Nodes[0].Nodes);
                    Assert.Contains(answerer.Messages, m => m.Contains("is not a Notes database"));
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Theory]
        [InlineData("($Trash)", true)]
        [InlineData("Old Designs", true)]
        [InlineData("(People by Group)", true)]
        [InlineData("Follow Up", false)]
        [InlineData("", false)]
        public void SystemViewsAreRecognisedByTheirNames(string name, bool system)
        {
            Form1 form = new Form1();
            Assert.Equal(system, (bool)Ui.Call(form, "IsSystemFolder", name));
        }

        [Fact]
        public void TreeNodesNestUnderTheRootAndShareParts()
        {
            Form1 form = new Form1();
            TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
            tree.Nodes.Add("db.nsf");
            FolderList work = new FolderList { foldername = "Work", record = 3 };
            Ui.Set(form, "currentFolder", work);
            Ui.Call(form, "BuildTreeNodes", tree, @"\Mail\Projects\Work", '\\');
            FolderList home = new FolderList { foldername = "Home", record = 4 };
            Ui.Set(form, "currentFolder", home);
            Ui.Call(form, "BuildTreeNodes", tree, @"\Mail\Home", '\\');
            TreeNode mail = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Mail", mail.Text);
            Assert.Null(mail.Tag);
            Assert.Equal(new[] { "Projects", "Home" }, Children(mail));
            Assert.Same(work, mail.Nodes[0].Nodes[0].Tag);
            Assert.Equal(7, (int)Ui.Call(form, "TotalItems", tree.Nodes[0].Nodes));
        }
    }
}
