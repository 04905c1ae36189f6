using System.Windows.Forms;
using Xunit;

namespace NSFtoEMLConverter.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensInTrialState()
        {
            Form1 form = Ui.OpenMainWindow();
            try
            {
                Ui.PumpUntil(() => form.Text == "[11148]");
                Assert.Equal("[11148]", form.Text);
                Assert.Equal("[5444]", Ui.Get<string>(form, "SoftwareStatus"));
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "ActivateMenuItem").Available);
                TreeView tree = Ui.Get<TreeView>(form, "folderTreeView");
                Assert.Same(Ui.Get<ImageList>(form, "FolderImages"), tree.ImageList);
                Assert.Equal(11, tree.ImageList.Images.Count);
                Assert.Equal(7, Ui.Get<ImageList>(form, "mailImages").Images.Count);
                Assert.Equal(System.IO.Path.GetTempPath(), Ui.Get<string>(form, "attachmentFolder"));
                Assert.Equal(2, Ui.Get<MenuStrip>(form, "mainMenuStrip").Items.Count);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
