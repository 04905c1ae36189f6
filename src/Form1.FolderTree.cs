using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Licensing;

namespace NSFtoEMLConverter
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the licence check, gives the tree its images, points the attachment folder at the
        /// temp folder and sets up the attachment icons.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            StartBackgroundCheck();
            ApplyTreeImages();
            attachmentFolder = Path.GetTempPath();
            smallImages = new ImageList(components);
            largeImages = new ImageList(components) { ImageSize = new Size(32, 32) };
            fileListView.SmallImageList = smallImages;
            fileListView.LargeImageList = largeImages;
            iconManager = new IconListManager(smallImages, largeImages);
        }

        /// <summary>Asks the licence server whether this copy is activated.</summary>
        private bool software_activation()
        {
            return LicenseServer.Check(registryValue);
        }

        /// <summary>Queues the licence check and its state update on the form's thread without waiting for it.</summary>
        private void StartBackgroundCheck()
        {
            BeginInvoke(new MethodInvoker(UpdateActivationState));
        }

        /// <summary>Lists the selected folder's items on the load thread.</summary>
        private void OnFolderSelected(object sender, TreeViewEventArgs e)
        {
            FolderList folder = e.Node.Tag as FolderList;
            if (folder == null)
            {
                return;
            }
            itemClass = folder.foldername;
            loadThread = new Thread(RunConversion);
            loadThread.IsBackground = true;
            loadThread.Start();
        }

        /// <summary>Gives the nodes under a ticked or unticked node the same state.</summary>
        private void OnTreeNodeCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                child.Checked = e.Node.Checked;
            }
        }

        /// <summary>
        /// Adds the non-empty parts of path as nested nodes under the root node, reusing a node of
        /// the same text, and tags the last one with the current folder.
        /// </summary>
        private void BuildTreeNodes(TreeView tree, string path, char separator)
        {
            TreeNodeCollection nodes = tree.Nodes[0].Nodes;
            TreeNode node = null;
            foreach (string part in path.Split(separator))
            {
                if (part == "")
                {
                    continue;
                }
                node = null;
                foreach (TreeNode existing in nodes)
                {
                    if (existing.Text == part)
                    {
                        node = existing;
                        break;
                    }
                }
                if (node == null)
                {
                    node = nodes.Add(part);
                }
                nodes = node.Nodes;
            }
            if (node != null)
            {
                node.Tag = currentFolder;
            }
        }

        /// <summary>The number of items in the folders at and below the given nodes.</summary>
        private int TotalItems(TreeNodeCollection nodes)
        {
            int total = 0;
            foreach (TreeNode node in nodes)
            {
                FolderList folder = node.Tag as FolderList;
                if (folder != null)
                {
                    total += folder.record;
                }
                total += TotalItems(node.Nodes);
            }
            return total;
        }
    }
}
