/*
 * Absolute or relative positioning; Absolute is 0, so it is the default.
 */
namespace Keyboard.Material.Data
{
    public enum LocationType
    {
        Absolute,
        Relative
    }
}
