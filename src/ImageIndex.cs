namespace InfoPathFormInsideViewer
{
    /// <summary>
    /// Indexes of the tree view images, in the order of the image list keys.
    /// </summary>
    public enum ImageIndex
    {
        DataSources,
        MainDataSource,
        SecondaryDataSource,
        ElementField,
        ElementGroup
    }
}
