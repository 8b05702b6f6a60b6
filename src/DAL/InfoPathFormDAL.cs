/*
 * Reads an InfoPath form template unpacked into a folder and builds the model objects for it: data
 * sources from the .xsd files, views from the .xsl files, elements and attributes from a schema,
 * and controls from view text. Display names come from manifest.xsf, which is parsed again on each
 * call that needs it. Schema and view contents are read through the overridable load methods, and
 * view files are listed through GetViewFilePaths, so a subclass can supply text without touching
 * disk. Elements and controls are linked by matching an element's prefixed name against the
 * binding paths found in each view. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using InfoPathFormInsideViewer.Model;
using System.Xml.Schema;
using InfoPathFormInsideViewer.Helper;


namespace InfoPathFormInsideViewer.DAL
{
    public class InfoPathFormDAL : IInfoPathFormDAL
    {
        #region IInfoPathFormDAL Members

        /// <summary>
        /// Lists one DataSource per .xsd file in the form folder. The name is "Main" when the
        /// file's base name is among the manifest's document schema locations, otherwise the
        /// manifest's display name for it, otherwise an empty string. Example: myschema.xsd listed
        /// as a main schema gets Name "Main" and InternalName "myschema".
        /// </summary>
        public List<DataSource> GetDataSources(InfoPathFormApp app)
        {
            List<DataSource> dataSourceList = new List<DataSource>();

            ManifestFileHelper manifestHelper = new ManifestFileHelper(app.FolderPath + "\\manifest.xsf");
            List<string> mainDataSourceInternalNames = manifestHelper.GetMainDataSourceInternalNames();
            Dictionary<string, string> dataSourceInternalNameToDisplayNameDict = manifestHelper.GetDataSourceInternalNameToDisplayNameDict();

            string[] xsdFilePaths = Directory.GetFiles(app.FolderPath, "*.xsd");
            foreach (string xsdFilePath in xsdFilePaths)
            {
                string internalName = Path.GetFileNameWithoutExtension(xsdFilePath);

                string name = string.Empty;

                // Find returns null when no entry matches, so a non-empty result means a main
                // schema, and "Main" wins even if the schema also has a display name.
                if (!string.IsNullOrEmpty(mainDataSourceInternalNames.Find(str => str == internalName)))
                {
                    name = "Main";
                }
                else if (dataSourceInternalNameToDisplayNameDict.Keys.Contains(internalName))
                {
                    name = dataSourceInternalNameToDisplayNameDict[internalName];
                }

                DataSource ds = new DataSource();
                ds.Name = name;
                ds.InternalName = internalName;
                ds.FilePath = xsdFilePath;
                ds.FolderPath = app.FolderPath;

                dataSourceList.Add(ds);                
            }

            return dataSourceList;
        }

        /// <summary>
        /// Lists one View per .xsl file except the upgrade transform, named from the manifest's
        /// views. Each remaining .xsl base name must be a key of the manifest dictionary, or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public List<View> GetViews(InfoPathFormApp app)
        {
            ManifestFileHelper manifestHelper = new ManifestFileHelper(app.FolderPath + "\\manifest.xsf");
            Dictionary<string, string> viewInternalNameToDisplayNameDict = manifestHelper.GetViewInternalNameToDisplayNameDict();

            List<View> viewList = new List<View>();

            string[] xslFilePaths = GetViewFilePaths(app.FolderPath);

            foreach (string xslFilePath in xslFilePaths)
            {
                string internalName = Path.GetFileNameWithoutExtension(xslFilePath);

                // The comparison ignores case, so Upgrade.xsl and upgrade.xsl are both skipped.
                if (string.Compare(internalName, "upgrade",true) == 0)
                {
                    continue;
                }

                View view = new View();
                view.Name = viewInternalNameToDisplayNameDict[internalName];
                view.InternalName = internalName;
                view.FilePath = xslFilePath;
                view.FolderPath = app.FolderPath;
                viewList.Add(view);
            }

            return viewList;
        }

        /// <summary>
        /// Returns the direct child elements and attributes of the parent, found by its unprefixed
        /// name in its data source's schema. An empty list comes back when that name resolves to
        /// something other than an element, or when the element has no children or attributes.
        /// </summary>
        public List<Element> GetChildElements(Element parentElement)
        {
            List<Element> childElementList = new List<Element>();

            string xsdFileContent = LoadDataSourceDocument(parentElement.DataSource.FilePath);
            XsdFileHelper xsdFileHelper = new XsdFileHelper(new StringReader(xsdFileContent));

            XmlSchemaObject xmlObj = xsdFileHelper.GetSingleElementByName(parentElement.Name);
            if (XsdFileHelper.IsXmlObjectElement(xmlObj))
            {
                List<XmlSchemaObject> childObjList = xsdFileHelper.GetChildElementsAndAttributes((XmlSchemaElement)xmlObj);
                if (childObjList == null || childObjList.Count == 0)
                {
                    return childElementList; //we think this case only happen to string type which has no child element or attribute
                }

                foreach (XmlSchemaObject childObj in childObjList)
                {
                    if (XsdFileHelper.IsXmlObjectElement(childObj))
                    {
                        XmlSchemaElement childXmlElement = (XmlSchemaElement)childObj;
                        // A reference child carries only RefName, so the global element it names
                        // is fetched to get its real name and type; if that lookup gives null the
                        // child is dropped below.
                        if (!childXmlElement.RefName.IsEmpty)
                        {
                            childXmlElement = (XmlSchemaElement)xsdFileHelper.GetSingleElementByName(childXmlElement.RefName.Name);
                        }

                        if (childXmlElement != null)
                        {
                            Element childElement = new Element();
                            childElement.Name = childXmlElement.QualifiedName.Name;
                            childElement.NameWithNamespacePrefix = XsdFileHelper.GetElementNameWithNamespacePrefix(childXmlElement);
                            childElement.FolderPath = parentElement.FolderPath;
                            childElement.DataSource = parentElement.DataSource;
                            // IsRepeating is false for every child built here, whatever occurrence
                            // limits the schema sets.
                            childElement.IsRepeating = false;
                            childElement.Type = XsdFileHelper.GetElementAndAttributeType(childXmlElement);
                            childElement.DataType = XsdFileHelper.GetElementAndAttributeDataType(childXmlElement);
                            childElementList.Add(childElement);
                        }
                    }
                    else if (XsdFileHelper.IsXmlObjectAttribute(childObj))
                    {
                        XmlSchemaAttribute childXmlAttribute= (XmlSchemaAttribute) childObj;

                        Element childElement = new Element();
                        childElement.Name = childXmlAttribute.QualifiedName.Name;
                        childElement.NameWithNamespacePrefix = XsdFileHelper.GetElementNameWithNamespacePrefix(childXmlAttribute);
                        childElement.FolderPath = parentElement.FolderPath;
                        childElement.DataSource = parentElement.DataSource;
                        childElement.IsRepeating = false;
                        childElement.Type = XsdFileHelper.GetElementAndAttributeType(childXmlAttribute);
                        childElement.DataType = XsdFileHelper.GetElementAndAttributeDataType(childXmlAttribute);
                        childElementList.Add(childElement);
                    }
                }

            }

            return childElementList;
        }

        
        /// <summary>
        /// Checks every view file except upgrade.xsl, compared with exact case, and yields at most
        /// one Control per view: the one whose binding's full path or last step equals the
        /// element's prefixed name. Each match gets a new View built here, not one from the app's
        /// cached list, and its name must be in the manifest or the indexer throws.
        /// </summary>
        public List<Control> GetBoundControls(Element element)
        {
            List<Control> controlList = new List<Control>();

            ManifestFileHelper manifestFileHelper = new ManifestFileHelper(element.FolderPath + "\\manifest.xsf");
            Dictionary<string, string> viewInternalNameToDisplayNameDict = manifestFileHelper.GetViewInternalNameToDisplayNameDict();

            string[] viewFilePaths = GetViewFilePaths(element.FolderPath);
            foreach (string viewFilePath in viewFilePaths)
            {
                if (Path.GetFileNameWithoutExtension(viewFilePath) == "upgrade")
                {
                    continue;
                }

                string viewFileContent = LoadViewDocument(viewFilePath);

                ViewFileHelper viewHelper = new ViewFileHelper(viewFileContent);

                Dictionary<string, string> controlDatasourceBindingDict = viewHelper.GenerateControlDatasourceBindingDictionary();
                
                string boundControlID = getElementBoundControlID(element.NameWithNamespacePrefix, controlDatasourceBindingDict);
                if (!string.IsNullOrEmpty(boundControlID))
                {
                    string viewInternalName =Path.GetFileNameWithoutExtension(viewFilePath);

                    View view = new View();
                    view.FilePath = viewFilePath;
                    view.FolderPath = element.FolderPath;
                    view.Name = viewInternalNameToDisplayNameDict[viewInternalName];
                    view.InternalName = viewInternalName;

                    Control control = new Control();                    
                    control.FolderPath = element.FolderPath;
                    control.ID = boundControlID;
                    control.ParentView = view;
                    controlList.Add(control);
                }
            }           

            return controlList;
        }

        /// <summary>
        /// Finds the binding of the control in its view and returns the element of the main data
        /// source that the binding's last step names, or null when there is none.
        /// </summary>
        public Element GetAssociatedElement(Control control)
        {
            ViewFileHelper viewHelper = new ViewFileHelper(LoadViewDocument(control.ParentView.FilePath));
            // FirstOrDefault over the dictionary yields a default pair with a null Key when no
            // binding maps to this control ID, which the check below turns into a null result.
            string binding = viewHelper.GenerateControlDatasourceBindingDictionary().FirstOrDefault(c => c.Value == control.ID).Key;
            if (binding == null)
            {
                return null;
            }

            // Keeps the text after the last slash, so "my:group1/my:field1" gives "my:field1";
            // with no slash LastIndexOf is -1 and the whole binding is kept.
            string elementNameWithPrefix = binding.Substring(binding.LastIndexOf("/") + 1);
            // A fresh app is loaded from the folder, so this rereads the manifest and every main
            // schema instead of using any cached lists; only data sources named Main are searched.
            List<DataSource> dataSourceList = GetDataSources(InfoPathFormApp.Load(control.FolderPath));
            return dataSourceList.Where(ds => ds.Name == "Main")
                .SelectMany(ds => GetAllElements(ds))
                .FirstOrDefault(element => element.NameWithNamespacePrefix == elementNameWithPrefix);
        }

        /// <summary>
        /// Turns every element and attribute the schema helper reports into an Element with
        /// IsRepeating false. Anything not recognised as an element is cast to XmlSchemaAttribute,
        /// so the helper's list must hold only those two kinds. DataType is the raw SchemaTypeName
        /// local name, which is empty for an item with an inline anonymous type.
        /// </summary>
        public List<Element> GetAllElements(DataSource datasource)
        {
            List<Element> elementList = new List<Element>();

            string xsdFileContent = LoadDataSourceDocument(datasource.FilePath);
            XsdFileHelper xsdHelper = new XsdFileHelper(new StringReader(xsdFileContent));
            
            List<XmlSchemaObject> elementAndAttributeList = xsdHelper.GetAllElementsAndAttributes();
            foreach (XmlSchemaObject xmlObj in elementAndAttributeList)
            {
                Element element = new Element();

                if (XsdFileHelper.IsXmlObjectElement(xmlObj))
                {
                    XmlSchemaElement xmlElement = (XmlSchemaElement)xmlObj;
                    element.DataSource = datasource;
                    element.Name = xmlElement.Name;
                    element.NameWithNamespacePrefix = XsdFileHelper.GetElementNameWithNamespacePrefix(xmlElement);
                    element.Type = XsdFileHelper.GetElementAndAttributeType(xmlElement);
                    element.DataType = xmlElement.SchemaTypeName.Name;
                    element.FolderPath = datasource.FolderPath;
                    element.IsRepeating = false;
                }
                else
                {
                    XmlSchemaAttribute xmlAttribute = (XmlSchemaAttribute)xmlObj;
                    element.DataSource = datasource;
                    element.Name = xmlAttribute.Name;
                    element.NameWithNamespacePrefix = XsdFileHelper.GetElementNameWithNamespacePrefix(xmlAttribute);
                    element.Type = XsdFileHelper.GetElementAndAttributeType(xmlAttribute);
                    element.DataType = xmlAttribute.SchemaTypeName.Name;
                    element.FolderPath = datasource.FolderPath;
                    element.IsRepeating = false;
                }

                elementList.Add(element);
            }

            return elementList;
        }


        
        /// <summary>
        /// Yields one Control per xd:CtrlId occurrence in the view text, in text order, so a
        /// repeated ID gives repeated controls; each points back to the View instance passed in.
        /// </summary>
        public List<Control> GetAllControls(View view)
        {
            List<Control> controlList = new List<Control>();

            string filePath = view.FilePath;
            string viewFileContent = LoadViewDocument(filePath);

            ViewFileHelper viewFileHelper = new ViewFileHelper(viewFileContent);
            List<string> controlIDList = viewFileHelper.FindAllControlID();
            foreach (string controlID in controlIDList)
            {
                Control control = new Control();
                control.FolderPath = view.FolderPath;
                control.ID = controlID;
                control.ParentView = view;
                controlList.Add(control);
            }        

            return controlList;
        }
        #endregion
        
        #region helper function

        /// <summary>
        /// The whole schema file is read as text because the schema helper parses from a string;
        /// overriding this lets a subclass supply schema text from elsewhere.
        /// </summary>
        protected virtual string LoadDataSourceDocument(string dsFilePath)
        {
            using (StreamReader sr = new StreamReader(dsFilePath))
            {
                return sr.ReadToEnd();
            }
        }

        protected virtual string LoadViewDocument(string viewFilePath)
        {
            using (StreamReader sr = new StreamReader(viewFilePath))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Only the top folder is searched; GetViews and GetBoundControls both list view files
        /// through this method.
        /// </summary>
        protected virtual string[] GetViewFilePaths(string folderPath)
        {
            return Directory.GetFiles(folderPath, "*.xsl");
        }

        /// <summary>
        /// Returns the control ID of the first binding whose whole path or last path step equals
        /// the prefixed name, or an empty string when none does. Example: the element my:field1
        /// matches both "my:field1" and "my:group1/my:field1". Because binding values can be
        /// "Composite Control", that text can come back as the ID.
        /// </summary>
        private string getElementBoundControlID(string elementNameWithPrefix, Dictionary<string, string> bindingDict)
        {
            //matching individual element
            var query = bindingDict.Where(
                c => c.Key == elementNameWithPrefix
                    //matching the repeating table from child element
                    || c.Key.Substring(c.Key.LastIndexOf("/") + 1) == elementNameWithPrefix);

            if (query == null || query.Count() == 0)
            {
                return string.Empty;
            }
            else
            {
                return query.First().Value;
            }
        }

        #endregion
    }
}
