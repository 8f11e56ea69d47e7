/*
 * Marks an entity that carries a settable deleted flag.
 */
namespace Keyboard.Core.Domain
{
    public interface IDelete
    {
        bool IsDelete { set; get; }

    }
}
