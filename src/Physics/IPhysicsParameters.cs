/*
 * Declares an empty interface, so implementers need supply no members.
 */
namespace Agilent.Physics
{
    public interface IPhysicsParameters
    {
    }
}
