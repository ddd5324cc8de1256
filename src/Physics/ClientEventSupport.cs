/*
 * Declares an empty class in Agilent.Physics that has no members.
 */
namespace Agilent.Physics
{
    public class ClientEventSupport
    {
    }
}
