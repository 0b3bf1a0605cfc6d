/*
 * View contract that requires a Dispose method without implementing IDisposable.
 */
namespace GALVENO
{
    public interface IView
    {
        void Dispose();
    }
}
