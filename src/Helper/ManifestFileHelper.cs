/*
 * Loads an InfoPath manifest.xsf into an XDocument once, from a reader or a file path, and answers
 * lookups under its root element in the namespace LinqHelper resolves for the xsf prefix. Schema
 * and view file references become internal names by stripping the extension, so they line up with
 * the base names of the .xsd and .xsl files in the form folder. The data access layer uses these
 * maps to give data sources and views their display names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace InfoPathFormInsideViewer.Helper
{
    public class ManifestFileHelper
    {
        private XDocument _manifestDoc;

        public ManifestFileHelper(TextReader manifestFileContent)
        {
            _manifestDoc = XDocument.Load(manifestFileContent);
        }

        public ManifestFileHelper(string manifestFilePath)
        {
            using (StreamReader sr = new StreamReader(manifestFilePath))
            {
                _manifestDoc = XDocument.Load(sr);
            }
        }

        /// <summary>
        /// Reads the location attribute of each child of documentSchemas, keeps the text after the
        /// last space and drops the extension, so "uri myschema.xsd" gives "myschema". Each
        /// location must contain a dot, or Remove gets -1 and throws.
        /// </summary>
        public List<string> GetMainDataSourceInternalNames()
        {
            List<string> mainDsList = new List<string>();

            XNamespace ns = LinqHelper.GetNamespace(_manifestDoc, "xsf");
            IEnumerable<XElement> elements = _manifestDoc.Elements().First().Element(ns + "documentSchemas").Elements();
            foreach (XElement element in elements)
            {
                XAttribute locationAttribute = element.Attribute("location");
                if (locationAttribute != null)
                {
                    string location = locationAttribute.Value;
                    location = location.Substring(location.LastIndexOf(" ") + 1);
                    location = location.Remove(location.LastIndexOf("."));
                    mainDsList.Add(location);
                }
            }

            return mainDsList;
        }



        /// <summary>
        /// Maps schema base name to data object name for each dataObject carrying both attributes,
        /// so "lookup.xsd" named "Lookup" becomes lookup → Lookup. Two data objects sharing a
        /// schema make Add throw; a missing dataObjects element gives an empty map.
        /// </summary>
        public Dictionary<string, string> GetDataSourceInternalNameToDisplayNameDict()
        {
            Dictionary<string, string> dsInternalNameToDisplayNameDict = new Dictionary<string, string>();

            XNamespace ns = LinqHelper.GetNamespace(_manifestDoc, "xsf");

            XElement dataObjectsEle = _manifestDoc.Elements().First().Element(ns + "dataObjects");
            if (dataObjectsEle != null)
            {
                IEnumerable<XElement> dataObjectEleList = dataObjectsEle.Elements();
                foreach (XElement dataObjectEle in dataObjectEleList)
                {
                    string name = string.Empty;
                    string schemaValue = string.Empty;

                    XAttribute nameAttrib = dataObjectEle.Attribute("name");
                    if (nameAttrib != null)
                    {
                        name = nameAttrib.Value;
                    }

                    XAttribute schemaAttrib = dataObjectEle.Attribute("schema");
                    if (schemaAttrib != null)
                    {
                        schemaValue = schemaAttrib.Value;
                        schemaValue = schemaValue.Remove(schemaValue.LastIndexOf("."));
                    }

                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(schemaValue))
                    {
                        dsInternalNameToDisplayNameDict.Add(schemaValue, name);
                    }
                }

            }

            return dsInternalNameToDisplayNameDict;
        }

        /// <summary>
        /// Returns the views element's default attribute as written, or an empty string when the
        /// element or the attribute is missing.
        /// </summary>
        public string GetDefaultViewName()
        {
            XNamespace ns = LinqHelper.GetNamespace(_manifestDoc, "xsf");

            XElement viewsEle = _manifestDoc.Elements().First().Element(ns + "views");
            if (viewsEle != null)
            {
                XAttribute defaultViewAttribute = viewsEle.Attribute("default");
                if (defaultViewAttribute != null)
                {
                    return defaultViewAttribute.Value;
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Keys are mainpane transform file names without extension, so "view1.xsl" named "View 1"
        /// maps view1 → View 1. Views lacking a name or a transform are left out, and a repeated
        /// transform makes Add throw.
        /// </summary>
        public Dictionary<string, string> GetViewInternalNameToDisplayNameDict()
        {
            Dictionary<string, string> viewInternalNameToDisplayNameDict = new Dictionary<string, string>();

            XNamespace ns = LinqHelper.GetNamespace(_manifestDoc, "xsf");
            XElement viewsEle = _manifestDoc.Elements().First().Element(ns + "views");
            if (viewsEle != null)
            {
                IEnumerable<XElement> viewEleList = viewsEle.Elements();
                foreach (XElement viewEle in viewEleList)
                {
                    string name = string.Empty;
                    string viewValue = string.Empty;

                    XAttribute nameAttrib = viewEle.Attribute("name");
                    if (nameAttrib != null)
                    {
                        name = nameAttrib.Value;
                    }

                    XElement mainPaneEle  = viewEle.Element(ns+"mainpane");
                    if(mainPaneEle != null)
                    {
                        XAttribute viewAttrib = mainPaneEle.Attribute("transform");
                        if (viewAttrib != null)
                        {
                            viewValue = viewAttrib.Value;
                            viewValue = viewValue.Remove(viewValue.LastIndexOf("."));
                        }
                    }

                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(viewValue))
                    {
                        viewInternalNameToDisplayNameDict.Add(viewValue,name);
                    }
                }

            }

            return viewInternalNameToDisplayNameDict;
        }    
    }
}
