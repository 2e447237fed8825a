namespace ClipperLib
{
    /// <summary>
    /// Boolean operation between subject and clip polygons. PolyType says which of the two sets a
    /// path belongs to.
    /// </summary>
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
    public enum PolyType { ptSubject, ptClip };
    //By far the most widely used winding rules for polygon filling are
    //EvenOdd & NonZero (GDI, GDI+, XLib, OpenGL, Cairo, AGG, Quartz, SVG, Gr32)
    //Others rules include Positive, Negative and ABS_GTR_EQ_TWO (only in OpenGL)
    //see http://glprogramming.com/red/chapter11.html
    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };

    /// <summary>
    /// Corner style for offset paths. EndType tells whether a path is closed and how open ends are
    /// capped.
    /// </summary>
    public enum JoinType { jtSquare, jtRound, jtMiter };
    public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };
    public enum EndType_ { etClosed, etButt, etSquare, etRound };

    enum EdgeSide { esLeft, esRight };
    enum Direction { dRightToLeft, dLeftToRight };
} //ClipperLib namespace
