using System;

namespace InfoPathFormInsideViewer.Model
{
    /// <summary>
    /// Control
    /// </summary>
    public class Control : ObjectBase
    {
        #region Properties
        /// <summary>
        /// Get or Set the text of Label
        /// </summary>
        public String Label
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set the value of ID
        /// </summary>
        public String ID
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set the parent view
        /// </summary>
        public View ParentView
        {
            get;
            set;
        }
        #endregion

        private Element _cachedAssociatedElement;

        #region Public Methods
        public Element GetAssociatedElement()
        {
            // The service is asked only once; a null result is not cached, so it is asked again on
            // the next call.
            if (_cachedAssociatedElement == null)
            {
                validateService();
                _cachedAssociatedElement = _service.GetAssociatedElement(this);
            }
            return _cachedAssociatedElement;
        }

        /// <summary>
        /// Clears the associated element's caches as well, so a full reload after re-parsing does
        /// not keep data from the earlier analysis.
        /// </summary>
        public override void ClearCache()
        {
            //清除已缓存的对象
            if (_cachedAssociatedElement != null)
            {
                _cachedAssociatedElement.ClearCache();
                _cachedAssociatedElement = null;
            }
        }
        #endregion

    }
}
