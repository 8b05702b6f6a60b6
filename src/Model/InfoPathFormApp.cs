/*
 * Represents one form template folder; instances come only from Load, which stores the folder path
 * and a service from the overridable getService. Data sources and views are fetched through that
 * service on first request and cached, and ClearCache clears each cached item before dropping both
 * lists so the next call reloads them.
 */
using InfoPathFormInsideViewer.Service;
using System.Collections.Generic;
namespace InfoPathFormInsideViewer.Model
{
    public class InfoPathFormApp : ObjectBase
    {
        private List<DataSource> _cachedDatasources = null;
        private List<View> _cachedViews = null;

        private InfoPathFormApp() { }


        public static InfoPathFormApp Load(string folderPath)
        {
            InfoPathFormApp ipApp = new InfoPathFormApp();
            ipApp._folderPath = folderPath;
            ipApp._service = ipApp.getService();            

            return ipApp;
        }

        /// <summary>
        /// Load calls this on the new instance, so a subclass can hand back a different service.
        /// </summary>
        protected virtual IInfoPathFormService getService()
        {
            return new InfoPathFormService();
        }

        public List<DataSource> GetDataSources()
        {
            if (_cachedDatasources == null)
            {
                validateService();

                _cachedDatasources = _service.GetDataSources(this);
            }

            return _cachedDatasources;
        }

        public List<View> GetViews()
        {
            if (_cachedViews == null)
            {
                validateService();

                _cachedViews = _service.GetViews(this);
            }

            return _cachedViews;
        }

        public override void ClearCache()
        {
            if (_cachedDatasources != null)
            {
                foreach(DataSource ds in _cachedDatasources)
                {
                    ds.ClearCache();
                }

                _cachedDatasources = null;
            }

            if (_cachedViews != null)
            {
                foreach (View view in _cachedViews)
                {
                    view.ClearCache();
                }

                _cachedViews = null;
            }
        }
    }
}
