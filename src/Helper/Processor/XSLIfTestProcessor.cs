namespace InfoPathFormInsideViewer.Helper.Processor
{
    /// <summary>
    /// Gives each xsl:if whose test calls xdXDocument:GetDOM the test "true()", so its content
    /// shows: the preview can't reach the secondary data sources. Other tests stay as they are.
    /// </summary>
    public class XSLIfTestProcessor : IViewXSLProcessor
    {
        public string Process(string viewXSLContent)
        {
            string ifTest = "<xsl:if test=\"";
            int startIndex = viewXSLContent.IndexOf(ifTest);
            while (startIndex != -1)
            {
                int testIndex = startIndex + ifTest.Length;
                int endIndex = viewXSLContent.IndexOf("\"", testIndex);
                if (viewXSLContent.Substring(testIndex, endIndex - testIndex).Contains("xdXDocument:GetDOM"))
                {
                    viewXSLContent = viewXSLContent.Remove(testIndex, endIndex - testIndex).Insert(testIndex, "true()");
                    endIndex = testIndex + "true()".Length;
                }

                startIndex = viewXSLContent.IndexOf(ifTest, endIndex);
            }

            return viewXSLContent;
        }
    }
}
