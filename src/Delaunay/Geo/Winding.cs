/*
 * Orientation of a polygon's vertices, with NONE as the zero default.
 */
namespace Delaunay.Geo
{
    public enum Winding
    {
        NONE = 0,
        CLOCKWISE,
        COUNTERCLOCKWISE
    }
}
