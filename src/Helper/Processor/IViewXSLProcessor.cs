namespace InfoPathFormInsideViewer.Helper.Processor
{
    /// <summary>
    /// Changes the text of a view XSL before it is compiled for the preview.
    /// </summary>
    public interface IViewXSLProcessor
    {
        string Process(string viewXSLContent);
    }
}
