/*
 * Register kinds with explicit codes; _INPUT is 4 while the later _HOLD is 3.
 */
namespace LANNOTRA
{
    public enum RegType
    {
        _COIL = 0,
        _DISCRET = 1,
        _INPUT = 4,
        _HOLD = 3
    }
}
