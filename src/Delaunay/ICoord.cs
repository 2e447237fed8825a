/*
 * Anything that exposes a 2D position through a read-only Coord property.
 */
using UnityEngine;

namespace Delaunay
{
    public interface ICoord
    {
        Vector2 Coord { get; }
    }
}
