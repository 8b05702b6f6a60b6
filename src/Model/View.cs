/*
 * A view of a form whose controls are fetched through the service on first request and cached
 * until ClearCache, which clears each control's own cache before dropping the list.
 */
using System.Collections.Generic;
using System.Web;

namespace InfoPathFormInsideViewer.Model
{
    public class View : ObjectBase
    {
        private List<Control> _cachedControlList = null;

        public string Name { get; set; }
        public string InternalName { get; set; }
        public string FilePath { get; set; }

        public List<Control> GetAllControls()
        {
            if (_cachedControlList == null)
            {
                validateService();

                _cachedControlList = _service.GetAllControls(this);
            }

            return _cachedControlList;
        }

        public override void ClearCache()
        {
            if (_cachedControlList != null)
            {
                foreach (Control control in _cachedControlList)
                {
                    control.ClearCache();
                }

                _cachedControlList = null;
            }
        }
    }
}
