using System.Collections.Generic;

namespace NSFtoEMLConverter
{
    /// <summary>A view or folder of the open database, as listed in the folder tree.</summary>
    public class FolderList
    {
        public string foldername;
        public int record;
        public string folderpath;
        public string type;
    }

    /// <summary>The folders of one kind (default, user or other views), in the order they were found.</summary>
    public class ListOfFolder
    {
        private readonly List<FolderList> folders = new List<FolderList>();

        public int Count
        {
            get { return folders.Count; }
        }

        public void Add(FolderList folder)
        {
            folders.Add(folder);
        }

        public FolderList Retrieve(int index)
        {
            return folders[index];
        }
    }
}
