/*
 * Names the two machine kinds plus None, which is the default value.
 */
namespace Mower
{
    public enum Machines
    {
        None,
        Mower,
        Weedeater
    }
}
