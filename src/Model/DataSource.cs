using System.Collections.Generic;

namespace InfoPathFormInsideViewer.Model
{
    /// <summary>
    /// A data source of the form, one .xsd file. The element list is loaded once and cached.
    /// </summary>
    public class DataSource : ObjectBase
    {
        private List<Element> _cachedElements = null;

        public string Name { get; set; }
        public string InternalName { get; set; }
        public string FilePath { get; set; }

        public List<Element> GetAllElements()
        {
            if (_cachedElements == null)
            {
                validateService();

                _cachedElements = _service.GetAllElements(this);
            }

            return _cachedElements;
        }

        public override void ClearCache()
        {
            if (_cachedElements != null)
            {
                foreach (Element element in _cachedElements)
                {
                    element.ClearCache();
                }

                _cachedElements = null;
            }
        }
    }
}
