/*
 * Interface in this namespace with one Dispose method, separate from System.IDisposable.
 */
namespace Delaunay.Utils
{
    public interface IDisposable
    {
        void Dispose();
    }
}
