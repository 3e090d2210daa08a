/*
 * Declares one parameterless notify callback for a view model.
 */
namespace FenroTia.Model
{
    public interface INotifyViewModel
    {
        void notify();
    }
}
