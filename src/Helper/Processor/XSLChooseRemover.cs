namespace InfoPathFormInsideViewer.Helper.Processor
{
    /// <summary>
    /// Removes each xsl:choose element with all its content, nested ones included. Views use
    /// them to format values through extension functions that the preview can't call.
    /// </summary>
    public class XSLChooseRemover : IViewXSLProcessor
    {
        public string Process(string viewXSLContent)
        {
            int startIndex = viewXSLContent.IndexOf("<xsl:choose");
            while (startIndex != -1)
            {
                // Counts the nested xsl:choose elements until the one that started closes.
                int depth = 1;
                int index = startIndex;
                while (depth > 0)
                {
                    int openIndex = viewXSLContent.IndexOf("<xsl:choose", index + 1);
                    int closeIndex = viewXSLContent.IndexOf("</xsl:choose>", index + 1);
                    if (openIndex != -1 && openIndex < closeIndex)
                    {
                        depth++;
                        index = openIndex;
                    }
                    else
                    {
                        depth--;
                        index = closeIndex;
                    }
                }

                viewXSLContent = viewXSLContent.Remove(startIndex, index + "</xsl:choose>".Length - startIndex);
                startIndex = viewXSLContent.IndexOf("<xsl:choose", startIndex);
            }

            return viewXSLContent;
        }
    }
}
