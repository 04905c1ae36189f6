using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NSFtoEMLConverter
{
    /// <summary>
    /// Keeps one icon per file extension in a small and a large image list, so that a list view
    /// can show attachments by type.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;
        private readonly Dictionary<string, int> extensionIndex = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }

        /// <summary>Returns the image index for the file's extension, adding its icon the first time.</summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            int index;
            if (!extensionIndex.TryGetValue(extension, out index))
            {
                // No icon art ships with the program: each extension gets a blank placeholder.
                smallImageList.Images.Add(new Bitmap(smallImageList.ImageSize.Width, smallImageList.ImageSize.Height));
                largeImageList.Images.Add(new Bitmap(largeImageList.ImageSize.Width, largeImageList.ImageSize.Height));
                index = smallImageList.Images.Count - 1;
                extensionIndex.Add(extension, index);
            }
            return index;
        }
    }
}
