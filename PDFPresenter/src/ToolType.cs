namespace PDFPresenter {
    /// <summary>
    /// The drawing tools. GlassLayer picks a cursor by (int) of the tool, so the values follow
    /// its cursor list; 0 is not a tool.
    /// </summary>
    public enum ToolType {
        TTSelect = 1,
        TTText,
        TTFreeForm,
        TTRect,
        TTEllipse,
        TTArrowCallOut,
        TTLineOrCallOut,
        TTBigArrow,
        TTRevBigArrow,
        TTHighLight,
        TTChisel,
        TTStripTease,
    }
}
