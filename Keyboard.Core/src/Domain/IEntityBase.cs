/*
 * Gives an entity a settable identifier of type TKey.
 */
namespace Keyboard.Core.Domain
{
    public interface IEntityBase<TKey>
    {
        TKey Id { set; get; }

    }
}
