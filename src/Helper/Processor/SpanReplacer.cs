/*
 * Rewrites every span open and close tag in view XSL text into INPUT tags by plain, case-sensitive
 * text replacement.
 */
using System;

namespace InfoPathFormInsideViewer.Helper.Processor
{
    public class SpanReplacer : IViewXSLProcessor
    {
        #region IViewXSLProcessor Members

        public string Process(string viewXSLContent)
        {
            viewXSLContent = viewXSLContent.Replace("<span", "<INPUT");
            viewXSLContent = viewXSLContent.Replace("</span>", "</INPUT>");
            return viewXSLContent;
        }

        #endregion
    }
}
