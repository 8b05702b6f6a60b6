/*
 * Scans raw view XSL text with plain string searches rather than an XML parser. Each value is
 * taken as the text between the first pair of double quotes after an attribute name, so attributes
 * must use double quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace InfoPathFormInsideViewer.Helper
{
    public class ViewFileHelper
    {
        private String _viewFileContent = String.Empty;

        public ViewFileHelper(string viewFileContent)
        {
            _viewFileContent = viewFileContent;
        }

        /// <summary>
        /// Each xd:CtrlId occurrence yields one ID, in text order with duplicates kept.
        /// </summary>
        public List<string> FindAllControlID()
        {
            List<string> controlIDList = new List<string>();

            int index = _viewFileContent.IndexOf("xd:CtrlId");
            while (index != -1)
            {
                int startIndex = _viewFileContent.IndexOf("\"", index);
                int endIndex = _viewFileContent.IndexOf("\"", startIndex + 1);
                
                string strControlId = _viewFileContent.Substring(startIndex + 1, endIndex - startIndex - 1);
                
                controlIDList.Add(strControlId);

                index = _viewFileContent.IndexOf("xd:CtrlId", index + 1);
            }

           
            return controlIDList;
        }


        /// <summary>
        /// Maps each xd:binding value to the xd:CtrlId inside the same tag, searched from the
        /// '&lt;' position StringHelper.ReverseIndexOf gives before the binding up to the next
        /// '&gt;'. A tag with a binding but no ID maps to "Composite Control", and only the first
        /// occurrence of each binding is kept. Example: &lt;span xd:binding="my:field1"
        /// xd:CtrlId="CTRL1"&gt; gives my:field1 → CTRL1.
        /// </summary>
        public Dictionary<string, string> GenerateControlDatasourceBindingDictionary()
        {
            Dictionary<string, string> controlDatasourceBindingDict = new Dictionary<string, string>();

            int bindingIndex = _viewFileContent.IndexOf("xd:binding");
            while (bindingIndex != -1)
            {
                int startIndex = _viewFileContent.IndexOf("\"", bindingIndex);
                int endIndex = _viewFileContent.IndexOf("\"", startIndex + 1);
                string bindingValue = _viewFileContent.Substring(startIndex + 1, endIndex - startIndex - 1);                

                int spanStart = StringHelper.ReverseIndexOf(_viewFileContent, "<", bindingIndex);
                int spanEndTag = _viewFileContent.IndexOf(">", bindingIndex);

                int CtrlIdIndex = _viewFileContent.IndexOf("xd:CtrlId", spanStart, spanEndTag - spanStart + 1);
                if (CtrlIdIndex != -1)
                {
                    int ctrlIdValueStartIndex = _viewFileContent.IndexOf("\"", CtrlIdIndex);
                    int ctrlIdValueEndIndex = _viewFileContent.IndexOf("\"", ctrlIdValueStartIndex + 1);

                    string strCtrlId = _viewFileContent.Substring(ctrlIdValueStartIndex + 1, ctrlIdValueEndIndex - ctrlIdValueStartIndex - 1);                    
                    
                    if (!controlDatasourceBindingDict.Keys.Contains(bindingValue))
                    {
                        controlDatasourceBindingDict.Add(bindingValue, strCtrlId);
                    }
                }
                else
                {
                    if (!controlDatasourceBindingDict.Keys.Contains(bindingValue))
                    {
                        controlDatasourceBindingDict.Add(bindingValue, "Composite Control");
                    }
                }

                
                bindingIndex = _viewFileContent.IndexOf("xd:binding", bindingIndex + 1);
            }

            return controlDatasourceBindingDict;
        }
    }

    
}
