/*
 * Marks an entity whose active state can be read and set.
 */
namespace Keyboard.Core.Domain
{
    public interface IActive
    {
        bool IsActive { set; get; }

    }
}
