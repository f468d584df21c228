namespace PDFPresenter {
    /// <summary>
    /// The part of the page shown: the whole page (All and Whole name the same part), or its top
    /// or bottom half filling the panel's height.
    /// </summary>
    public enum ImagePart {
        Whole,
        All = Whole,
        Top,
        Bottom,
    }
}
