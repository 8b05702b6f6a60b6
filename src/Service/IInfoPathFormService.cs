/*
 * Declares the lookups that the model objects make for their data. DataSource calls GetAllElements
 * once, keeps the list, and drops it again in ClearCache.
 */
using System.Collections.Generic;
using InfoPathFormInsideViewer.Model;

namespace InfoPathFormInsideViewer.Service
{
    /// <summary>
    /// Gives the model objects their lazily loaded data.
    /// </summary>
    public interface IInfoPathFormService
    {
        List<DataSource> GetDataSources(InfoPathFormApp app);

        List<View> GetViews(InfoPathFormApp app);

        List<Element> GetChildElements(Element element);

        List<Control> GetBoundControls(Element element);

        Element GetAssociatedElement(Control control);

        List<Element> GetAllElements(DataSource datasource);

        List<Control> GetAllControls(View view);
    }
}
