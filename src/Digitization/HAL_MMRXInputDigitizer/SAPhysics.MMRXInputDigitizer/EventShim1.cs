/*
 * Wraps a client's completion handler so that events arriving through a remoting proxy have their
 * sample data gathered into local output buffers before the client sees them. Create builds the
 * shim and returns its CompleteEventShim as the handler to register. Data sent in several chunks
 * is copied piece by piece into one buffer at a running write offset, and the client is called
 * once, on the last chunk. Data flagged as held in shared memory is read from the pool instead,
 * and events from a non-proxy sender pass straight through.
 */
using Agilent.Physics;
using System;
using System.Runtime.Remoting;

namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public class EventShim1 : PhysicsResultShim1
    {
        /// <summary>
        /// Set by whichever branch decides the event is complete, and cleared just before
        /// forwarding so each event is judged afresh.
        /// </summary>
        private bool m_ReadyToSend;
        private CompleteEventHandler m_CompleteEvent;
        /// <summary>
        /// Selects which slot of the inherited output buffer arrays this shim fills; Create leaves
        /// it at zero.
        /// </summary>
        private int m_OutputBufferIndex;

        private EventShim1(CompleteEventHandler completeEvent)
        {
            m_CompleteEvent += completeEvent;
            m_OutputBufferIndex = 0;
        }

        private EventShim1(CompleteEventHandler completeEvent, int index)
        {
            m_CompleteEvent += completeEvent;
            m_OutputBufferIndex = index;
        }

        public void CompleteEventShim(object sender, object outputs)
        {
            ICompleteEventArgs eventArgs = (ICompleteEventArgs)outputs;

            // Only proxied senders get buffer handling; a local sender's args are forwarded as
            // received.
            if (RemotingServices.IsTransparentProxy(sender))
            {
                // allocate output buffers, first time through; if chunking, copy bits to outBuffers
                if (eventArgs.Data != null)
                {
                    base.AllocateOutputBufferDoubleIfNeeded(m_OutputBuffersDouble, eventArgs.AcquisitionPoints, m_OutputBufferIndex);
                    // A ChunkCount of one or less means the whole record came in this event, so it
                    // is forwarded without copying.
                    if (eventArgs.ChunkCount > 1)
                    {
                        ChunkDoubles(sender, eventArgs);
                    }
                    else
                    {
                        m_ReadyToSend = true;
                    }
                }
                else if (eventArgs.DataFloat != null)
                {
                    base.AllocateOutputBufferFloatIfNeeded(m_OutputBuffersFloat, eventArgs.AcquisitionPoints, m_OutputBufferIndex);
                    if (eventArgs.ChunkCount > 1)
                    {
                        ChunkFloats(sender, eventArgs);
                    }
                    else
                    {
                        m_ReadyToSend = true;
                    }
                }
                else if (eventArgs.ChunkCount == -1)
                {
                    // A ChunkCount of -1 with no inline arrays means the samples are in the shared
                    // memory pool: ChunkIndex -1 selects doubles, -2 selects floats, and any other
                    // index forwards the args without data.
                    if (eventArgs.ChunkIndex == -1)
                    {
                        base.AllocateOutputBufferDoubleIfNeeded(m_OutputBuffersDouble, eventArgs.AcquisitionPoints, m_OutputBufferIndex);
                        base.SharedMemoryPool_Read(m_OutputBuffersDouble[m_OutputBufferIndex], 0, 0, eventArgs.AcquisitionPoints);
                        eventArgs.setData(m_OutputBuffersDouble[m_OutputBufferIndex]);
                    }
                    else if (eventArgs.ChunkIndex == -2)
                    {
                        base.AllocateOutputBufferFloatIfNeeded(m_OutputBuffersFloat, eventArgs.AcquisitionPoints, m_OutputBufferIndex);
                        base.SharedMemoryPool_Read(m_OutputBuffersFloat[m_OutputBufferIndex], 0, 0, eventArgs.AcquisitionPoints);
                        eventArgs.setDataFloat(m_OutputBuffersFloat[m_OutputBufferIndex]);
                    }
                    m_ReadyToSend = true;
                }
                else
                {
                    m_ReadyToSend = true;
                }
            }
            else
            {
                m_ReadyToSend = true;
            }

            // forward event to client, if chunking is complete
            if (m_ReadyToSend)
            {
                // Cleared before the call so the next chunk sequence starts out not ready.
                m_ReadyToSend = false;
                m_CompleteEvent(sender, eventArgs);
            }
        }

        /// <summary>
        /// Write offsets into the double and float buffers, kept across calls so successive chunks
        /// land end to end.
        /// </summary>
        private int m_DestinationIndex;
        private int m_DestinationIndexFloat;

        private void ChunkDoubles(object sender, ICompleteEventArgs eventArgs)
        {
            // The first chunk resets the offset, so a new sequence never appends to the previous
            // one.
            if (eventArgs.ChunkIndex == 0)
            {
                m_DestinationIndex = 0;
            }

            // on the last chunk, partial array copy and finish
            if (eventArgs.ChunkIndex == (eventArgs.ChunkCount - 1))
            {
                // The last chunk may be shorter, so only the missing points are copied: 1000
                // points sent as 400, 400 and 200 leave the offset at 800, and remaining is 200.
                int remaining = eventArgs.AcquisitionPoints - m_DestinationIndex;
                Array.Copy(eventArgs.Data, 0, m_OutputBuffersDouble[m_OutputBufferIndex], m_DestinationIndex, remaining);
                // The assembled buffer replaces the last chunk's data, so the client receives the
                // whole record in one event.
                eventArgs.setData(m_OutputBuffersDouble[m_OutputBufferIndex]);
                m_ReadyToSend = true;
            }
            else
            {
                Array.Copy(eventArgs.Data, 0, m_OutputBuffersDouble[m_OutputBufferIndex], m_DestinationIndex, eventArgs.Data.Length);
                m_DestinationIndex += eventArgs.Data.Length;
            }
        }

        private void ChunkFloats(object sender, ICompleteEventArgs eventArgs)
        {
            if (eventArgs.ChunkIndex == 0)
            {
                m_DestinationIndexFloat = 0;
            }

            // on the last chunk, partial array copy and finish
            if (eventArgs.ChunkIndex == (eventArgs.ChunkCount - 1))
            {
                int remaining = eventArgs.AcquisitionPoints - m_DestinationIndexFloat;
                Array.Copy(eventArgs.DataFloat, 0, m_OutputBuffersFloat[m_OutputBufferIndex], m_DestinationIndexFloat, remaining);
                eventArgs.setDataFloat(m_OutputBuffersFloat[m_OutputBufferIndex]);
                m_ReadyToSend = true;
            }
            else
            {
                Array.Copy(eventArgs.DataFloat, 0, m_OutputBuffersFloat[m_OutputBufferIndex], m_DestinationIndexFloat, eventArgs.DataFloat.Length);
                m_DestinationIndexFloat += eventArgs.DataFloat.Length;
            }
        }

        /// <summary>
        /// Returns the shim's handler rather than the target, so each completion passes through
        /// CompleteEventShim using buffer slot zero.
        /// </summary>
        public static CompleteEventHandler Create(CompleteEventHandler target)
        {
            return new CompleteEventHandler(new EventShim1(target).CompleteEventShim);
        }
    }
}
