// Stand-in for the ObjectListView list control, which cannot be had here: a virtual-mode ListView
// that shows the objects handed to it, each cell read from the field or property that its column's
// AspectName names (empty where there is none).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public int ButtonMaxWidth { get; set; }
        public string HeaderImageKey { get; set; }
        public string ImageAspectName { get; set; }
        public string ToolTipText { get; set; }
        public bool Groupable { get; set; }
        public bool Sortable { get; set; }

        /// <summary>The value of the member named by AspectName, or "" when the object has none.</summary>
        internal string GetStringValue(object model)
        {
            if (model == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            PropertyInfo property = model.GetType().GetProperty(AspectName, flags);
            if (property != null)
            {
                return (property.GetValue(model, null) ?? "").ToString();
            }
            FieldInfo field = model.GetType().GetField(AspectName, flags);
            return field == null ? "" : (field.GetValue(model) ?? "").ToString();
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None,
            Submenu
        }

        private readonly List<object> objects = new List<object>();

        public ObjectListView()
        {
            VirtualMode = true;
            RetrieveVirtualItem += OnRetrieveVirtualItem;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        /// <summary>The object of the first selected row, or null.</summary>
        public object SelectedObject
        {
            get { return SelectedIndices.Count == 0 ? null : objects[SelectedIndices[0]]; }
        }

        public void AddObject(object model)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => AddObject(model)));
                return;
            }
            objects.Add(model);
            VirtualListSize = objects.Count;
            Invalidate();
        }

        public void ClearObjects()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearObjects));
                return;
            }
            SelectedIndices.Clear();
            objects.Clear();
            VirtualListSize = 0;
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            object model = objects[e.ItemIndex];
            ListViewItem item = new ListViewItem(Columns.Count > 0 ? Cell(0, model) : "");
            for (int i = 1; i < Columns.Count; i++)
            {
                item.SubItems.Add(Cell(i, model));
            }
            e.Item = item;
        }

        private string Cell(int column, object model)
        {
            OLVColumn olvColumn = Columns[column] as OLVColumn;
            return olvColumn == null ? "" : olvColumn.GetStringValue(model);
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
