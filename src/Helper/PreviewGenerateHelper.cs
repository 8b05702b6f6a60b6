/*
 * Turns an InfoPath view into HTML preview text: the view XSL is read, passed through each
 * processor in list order, compiled and applied to an XML data file, while ProcessStyle separately
 * rewrites one inline style string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.XPath;
using InfoPathFormInsideViewer.Helper.Processor;

namespace InfoPathFormInsideViewer.Helper
{

    public class PreviewGenerateHelper
    {
        /// <summary>
        /// Appends a red background, removes the first "display: none" (13 characters, any case)
        /// and prefixes width:10px when no "width:" appears. Example: "color:Blue" becomes
        /// "width:10px;color:Blue;background-color:Red;".
        /// </summary>
        public static string ProcessStyle(string orgStyle)
        {
            string style = orgStyle+";background-color:Red;";

            int indexOfDisplayNone = style.IndexOf("display: none", StringComparison.OrdinalIgnoreCase);
            if (indexOfDisplayNone != -1)
            {
                style = style.Remove(indexOfDisplayNone, 13);
            }

            int indexOfWidth = style.IndexOf("width:");
            if (indexOfWidth == -1)
            {
                style = style.Insert(0, "width:10px;");
            }

            return style;
        }

        public static string GenerateViewHTML(string xslFilePath, string xmlFilePath, List<IViewXSLProcessor> processors)
        {
            

            XmlReader xslReader = processViewXSL(xslFilePath, processors);

            XslCompiledTransform tsfm = new XslCompiledTransform();
            tsfm.Load(xslReader);

            StringBuilder sb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(sb);
            try
            {
                tsfm.Transform(xmlFilePath, writer);
            }
            catch (XsltException)
            {
                sb.Append("Sorry. Can't render this view.");
            }
            
            
            return sb.ToString();
        }

        private static XmlReader processViewXSL(string xslFilePath, List<IViewXSLProcessor> processors)
        {
            string content;
            using (StreamReader sr = new StreamReader(xslFilePath))
            {
                content = sr.ReadToEnd();
            }

            foreach (IViewXSLProcessor processor in processors)
            {
                content = processor.Process(content);
            }

            return XmlReader.Create(new StringReader(content));
        }

    }

}
