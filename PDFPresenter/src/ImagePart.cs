namespace PDFPresenter {
    /// <summary>
    /// The part of the page shown: the whole page, or its top or bottom half filling the panel's
    /// height.
    /// </summary>
    public enum ImagePart {
        Whole,
        Top,
        Bottom,
    }
}
