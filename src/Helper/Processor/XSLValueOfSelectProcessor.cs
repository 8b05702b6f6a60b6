/*
 * In an XSL view string, replaces each xsl:value-of select expression that calls
 * xdXDocument:GetDOM with an empty string literal and returns the edited text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace InfoPathFormInsideViewer.Helper.Processor
{
    public class XSLValueOfSelectProcessor : IViewXSLProcessor
    {
        public string Process(string viewXSLContent)
        {
            int startIndex = viewXSLContent.IndexOf("<xsl:value-of select=", StringComparison.OrdinalIgnoreCase);
            while (startIndex != -1)
            {
                // 21 is the length of the search text, so selectIndex is the opening quote and
                // endIndex the next double quote; select spans both quotes.
                int selectIndex = startIndex + 21;
                int endIndex = viewXSLContent.IndexOf("\"", selectIndex + 1);
                string select = viewXSLContent.Substring(selectIndex, endIndex-selectIndex+1);
                if (select.Contains("xdXDocument:GetDOM"))
                {
                    // Removes only the characters between the quotes, e.g.
                    // select="xdXDocument:GetDOM('a')/b" becomes select="''" after the insert; the
                    // GetDOM check is case-sensitive.
                    viewXSLContent = viewXSLContent.Remove(selectIndex + 1, endIndex - 1 - (selectIndex + 1)+1);
                    viewXSLContent = viewXSLContent.Insert(selectIndex + 1, "''");
                    // After the edit, selectIndex + 3 is the closing quote, so the next search
                    // starts past this attribute.
                    endIndex = selectIndex + 3;
                }
                
                startIndex = viewXSLContent.IndexOf("<xsl:value-of select=", endIndex, StringComparison.OrdinalIgnoreCase);
            }

            return viewXSLContent;
        }
    }
}
