/*
 * Marker for the left or right side, with LEFT as zero.
 */
namespace Delaunay.LR
{
    public enum Side
    {
        LEFT = 0,
        RIGHT
    }
}
