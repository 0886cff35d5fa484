/*
 * Observer contract: update receives the Observable that fired and an argument object.
 */
namespace LANRAREL.Common
{
    public interface Observer
    {
        void update(Observable o, object arg);
    }
}
