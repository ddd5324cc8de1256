using Agilent.Physics;
using System;

namespace Agilent.SAPhysics.CapturePlayback
{
    /// <summary>
    /// This provides the event listening interface for Capture and Playback 
    /// </summary>
    public interface ICapturePlaybackEventsAlgorithm2 : ICapturePlaybackEventsAlgorithm
    {
        /// <summary>
        /// Here the listener is identified by a ClientEventSupport object.
        /// </summary>
        void AddCompleteEventHandler(CompleteEventHandler d, ClientEventSupport client);
        EventArgs PreviewSettings(IPhysicsParameters parameters, ClientEventSupport client);
    }
}
