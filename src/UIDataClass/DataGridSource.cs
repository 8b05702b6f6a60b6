/*
 * Holds one flat row of string values about an element, its data source, a view, a control and a
 * current node path; it has only auto-properties and no logic.
 */
namespace InfoPathFormInsideViewer.UIDataClass
{
    public class DataGridSource
    {
        public string DataSource { get; set; }
        public string FolderPath { get; set; }
        public string ElementNameWithPrefix { get; set; }
        public string ElementName { get; set; }
        public string ElementType { get; set; }
        public string DataType { get; set; }
        public string ViewName { get; set; }
        public string ViewInternalName { get; set; }
        public string Control { get; set; }

        public string CurrentNodeFullPath { get; set; }
    }
}
