/*
 * Declares the reads that build a form's model, from its data sources and views down to their
 * elements and controls, including which controls are bound to which elements.
 */
using System.Collections.Generic;
using InfoPathFormInsideViewer.Model;

namespace InfoPathFormInsideViewer.DAL
{
    /// <summary>
    /// Reads the model objects from where the form is stored.
    /// </summary>
    public interface IInfoPathFormDAL
    {
        List<DataSource> GetDataSources(InfoPathFormApp app);

        List<View> GetViews(InfoPathFormApp app);

        List<Element> GetChildElements(Element parentElement);

        List<Control> GetBoundControls(Element element);

        Element GetAssociatedElement(Control control);

        /// <summary>
        /// DataSource.GetAllElements calls this only while its cache is empty, and keeps the
        /// returned list until ClearCache runs.
        /// </summary>
        List<Element> GetAllElements(DataSource datasource);

        List<Control> GetAllControls(View view);
    }
}
