using System;
using System.Collections.Generic;

namespace InfoPathFormInsideViewer.Model
{
    /// <summary>
    /// A data node of the form; its bound controls and child elements come lazily from the service
    /// and stay cached until ClearCache.
    /// </summary>
    public class Element : ObjectBase
    {

        #region Properties

        /// <summary>
        /// the name of element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The name of element containing namespace prefix
        /// </summary>
        public string NameWithNamespacePrefix
        {
            get;
            set;
        }

        /// <summary>
        /// The type of element
        /// </summary>
        public String Type
        {
            get;
            set;
        }

        /// <summary>
        /// Is an repeating element
        /// </summary>
        public Boolean IsRepeating
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set the data type
        /// </summary>
        public String DataType
        {
            get;
            set;
        }

        #endregion

        #region Private fields
        private List<Control> _cachedBoundControls;
        private List<Element> _cachedChilds;
        #endregion

        #region Public Methods
        /// <summary>
        /// Get the controls which are bound to this element
        /// </summary>
        /// <returns>the controls which are bound to this element</returns>
        public List<Control> GetBoundControls()
        {
            // The list is cached and handed back as it is, so changes made by callers to the
            // returned list stay in the cache.
            if (_cachedBoundControls == null)
            {
                validateService();
                _cachedBoundControls = _service.GetBoundControls(this);
            }
            return _cachedBoundControls;
        }

        /// <summary>
        /// Get the child elements of this element
        /// </summary>
        /// <returns>the child elements of this element</returns>
        public List<Element> GetChildren()
        {
            if (_cachedChilds == null)
            {
                validateService();
                _cachedChilds = _service.GetChildElements(this);
            }
            return _cachedChilds;
        }


        /// <summary>
        /// the data souce of a element
        /// it exists only when the form is template
        /// </summary>
        public DataSource DataSource
        {
            get;
            set;
        }


        /// <summary>
        /// Clears downward through children and bound controls, and each control clears its own
        /// associated element, so one call on the root element clears the whole cached tree.
        /// </summary>
        public override void ClearCache()
        {
            //清除已缓存的对象
            if (_cachedBoundControls != null)
            {
                foreach (Control control in _cachedBoundControls)
                {
                    control.ClearCache();
                }
                _cachedBoundControls = null;
            }

            if (_cachedChilds != null)
            {
                foreach (Element element in _cachedChilds)
                {
                    element.ClearCache();
                }

                _cachedChilds = null;
            }
        }
        #endregion

    }
}
