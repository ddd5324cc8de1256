/*
 * Signature of the completion callback, with outputs carrying the event's result object.
 */
namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public delegate void CompleteEventHandler(object sender, object outputs);
}
