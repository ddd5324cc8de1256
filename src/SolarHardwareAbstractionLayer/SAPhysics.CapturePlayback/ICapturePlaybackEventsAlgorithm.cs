/*
 * Declares an empty interface, so implementers need supply no members.
 */
namespace Agilent.SAPhysics.CapturePlayback
{
    public interface ICapturePlaybackEventsAlgorithm
    {
    }
}
