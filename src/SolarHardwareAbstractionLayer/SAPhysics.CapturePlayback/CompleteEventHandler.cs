/*
 * Declares the Complete event delegate, whose outputs are typed as plain object.
 */
namespace Agilent.SAPhysics.CapturePlayback
{
    public delegate void CompleteEventHandler(object sender, object outputs);
}
