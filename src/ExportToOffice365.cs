using System.Windows.Forms;
using Domino;

namespace NSFtoEMLConverter
{
    /// <summary>
    /// The export to an online mailbox. Its toolbar buttons are hidden, so no user reaches it;
    /// it holds what its callers hand it.
    /// </summary>
    public class ExportToOffice365 : Form
    {
        public string SoftwareAs { get; set; }
        public string tempPath { get; set; }
        public string SERVER { get; set; }
        public NotesDatabase database { get; set; }
        public TreeView treeView { get; set; }
        public ListOfFolder defolderlist { get; set; }
        public ListOfFolder sysdefolderlist { get; set; }
        public ListOfFolder userdefolderlist { get; set; }
    }
}
