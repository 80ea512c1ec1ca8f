/*
 * Contract for objects that can be asked to stop their thread.
 */
namespace Sepulcher.BussinesTier
{
    public interface IStopable{
        void stopThread();
    }
}
