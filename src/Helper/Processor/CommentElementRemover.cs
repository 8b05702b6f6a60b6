/*
 * Strips every XML comment from a view XSL's text, working on plain string indexes.
 */
namespace InfoPathFormInsideViewer.Helper.Processor
{
    /// <summary>
    /// Removes the XML comments, from each "&lt;!--" to the next "--&gt;".
    /// </summary>
    public class CommentElementRemover : IViewXSLProcessor
    {
        public string Process(string viewXSLContent)
        {
            int startIndex = viewXSLContent.IndexOf("<!--");
            while (startIndex != -1)
            {
                // Searches only after the opening marker, so "<!-->" is not taken as its own
                // close.
                int endIndex = viewXSLContent.IndexOf("-->", startIndex + "<!--".Length);
                viewXSLContent = viewXSLContent.Remove(startIndex, endIndex + "-->".Length - startIndex);
                // The search resumes at the same index, because the following text shifts into the
                // removed span. For "<!-- one --><a/>", the close is found at 9, so 12 characters
                // are removed from index 0.
                startIndex = viewXSLContent.IndexOf("<!--", startIndex);
            }

            return viewXSLContent;
        }
    }
}
