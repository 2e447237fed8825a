/*
 * Chooses whether a Kruskal spanning tree minimizes or maximizes total weight.
 */
namespace Delaunay
{
    public enum KruskalType
    {
        MINIMUM,
        MAXIMUM
    }
}
