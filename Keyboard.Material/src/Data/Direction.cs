/*
 * Normal or reversed orientation; Normal is 0, so a default value reads as Normal.
 */
namespace Keyboard.Material.Data
{
    public enum Direction
    {
        Normal,
        Reversed
    }
}
