/*
 * Wraps the data access layer, by default an InfoPathFormDAL, and stamps itself as Service on
 * every object it returns, including a non-null associated element. That stamp lets the model
 * objects later load their own children through this service. The lists themselves pass through
 * unchanged.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using InfoPathFormInsideViewer.DAL;
using InfoPathFormInsideViewer.Model;

namespace InfoPathFormInsideViewer.Service
{
    public class InfoPathFormService : IInfoPathFormService
    {
        private IInfoPathFormDAL _dal = null;
        public InfoPathFormService()
            : this(new InfoPathFormDAL())
        {            
        }

        /// <summary>
        /// Any IInfoPathFormDAL can be passed in; a null one fails with NullReferenceException on
        /// first use.
        /// </summary>
        public InfoPathFormService(IInfoPathFormDAL dal)
        {
            _dal = dal;
        }

        #region IInfoPathFormService Members

        public List<DataSource> GetDataSources(InfoPathFormApp app)
        {
            List<DataSource> dataSourceList = _dal.GetDataSources(app);

            foreach (DataSource dataSource in dataSourceList)
            {
                dataSource.Service = this;
            }

            return dataSourceList;
        }

        public List<View> GetViews(InfoPathFormApp app)
        {
            List<View> viewList = _dal.GetViews(app);

            foreach (View view in viewList)
            {
                view.Service = this;
            }

            return viewList;
        }

        public List<Element> GetChildElements(Element element)
        {
            List<Element> childElementList = _dal.GetChildElements(element);

            foreach (Element childElement in childElementList)
            {
                childElement.Service = this;
            }

            return childElementList;
        }

        public List<Control> GetBoundControls(Element element)
        {
            List<Control> boundControlList = _dal.GetBoundControls(element);

            foreach (Control control in boundControlList)
            {
                control.Service = this;
            }

            return boundControlList;
        }

        public Element GetAssociatedElement(Control control)
        {
            Element element = _dal.GetAssociatedElement(control);

            if (element != null)
            {
                element.Service = this;
            }

            return element;
        }

        public List<Element> GetAllElements(DataSource datasource)
        {
            List<Element> elementList = _dal.GetAllElements(datasource);

            foreach (Element element in elementList)
            {
                element.Service = this;
            }

            return elementList;
        }


        public List<Control> GetAllControls(View view)
        {
            List<Control> controlList = _dal.GetAllControls(view);

            foreach (Control control in controlList)
            {
                control.Service = this;
            }

            return controlList;
        }
        #endregion
    }
}
