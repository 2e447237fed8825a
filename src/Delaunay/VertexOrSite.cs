/*
 * Tags whether an item is a diagram vertex or a site.
 */
namespace Delaunay
{
    public enum VertexOrSite
    {
        VERTEX,
        SITE
    }
}
