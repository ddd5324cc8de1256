// Stand-in for the MMRX input digitizer's algorithm, a device server that is not rebuilt here:
// it raises the digitizer's events for the samples (double[] or float[]) that it is given.
using Agilent.Physics;
using Agilent.SAPhysics.MMRXInputDigitizer;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Agilent.MMRXInputDigitizer
{
    public class MMRXInputDigitizerAlgorithm : MarshalByRefObject, IMMRXInputDigitizerEventsAlgorithm
    {
        private readonly List<Tuple<Guid, Delegate>> m_Handlers = new List<Tuple<Guid, Delegate>>();
        private MemoryMappedFile m_SharedMemoryPool;

        public void AddWaitForTriggerEventHandler(WaitForTriggerEventHandler d, Guid guid) { Add(d, guid); }
        public void RemoveWaitForTriggerEventHandler(WaitForTriggerEventHandler d, Guid guid) { Remove(d, guid); }

        public void AddTriggeredEventHandler(EventHandler d, Guid guid) { Add(d, guid); }
        public void RemoveTriggeredEventHandler(EventHandler d, Guid guid) { Remove(d, guid); }

        public void AddCompleteEventHandler(CompleteEventHandler d, Guid guid) { Add(d, guid); }
        public void RemoveCompleteEventHandler(CompleteEventHandler d, Guid guid) { Remove(d, guid); }

        public void Acquire(Array samples, int chunkSize)
        {
            RaiseTriggerEvents();
            int chunkCount = Math.Max(1, (samples.Length + chunkSize - 1) / chunkSize);
            for (int chunkIndex = 0; chunkIndex < chunkCount; chunkIndex++)
            {
                Array chunk = Array.CreateInstance(samples.GetType().GetElementType(), Math.Min(chunkSize, samples.Length - chunkIndex * chunkSize));
                Array.Copy(samples, chunkIndex * chunkSize, chunk, 0, chunk.Length);
                Raise<CompleteEventHandler>(new CompleteEventArgs(chunk, samples.Length, chunkIndex, chunkCount));
            }
        }

        public void AcquireToSharedMemoryPool(Array samples)
        {
            RaiseTriggerEvents();
            byte[] bytes = new byte[Buffer.ByteLength(samples)];
            Buffer.BlockCopy(samples, 0, bytes, 0, bytes.Length);
            if (m_SharedMemoryPool != null)
            {
                m_SharedMemoryPool.Dispose();
            }
            m_SharedMemoryPool = MemoryMappedFile.CreateNew(PhysicsResultShim1.SharedMemoryPoolName, Math.Max(1, bytes.Length));
            using (Stream pool = m_SharedMemoryPool.CreateViewStream())
            {
                pool.Write(bytes, 0, bytes.Length);
            }
            Raise<CompleteEventHandler>(new CompleteEventArgs(null, samples.Length, samples is double[] ? -1 : -2, -1));
        }

        private void RaiseTriggerEvents()
        {
            Raise<WaitForTriggerEventHandler>(EventArgs.Empty);
            Raise<EventHandler>(EventArgs.Empty);
        }

        private void Add(Delegate d, Guid guid)
        {
            m_Handlers.Add(Tuple.Create(guid, d));
        }

        private void Remove(Delegate d, Guid guid)
        {
            m_Handlers.Remove(Tuple.Create(guid, d));
        }

        private void Raise<THandler>(object args)
        {
            foreach (Tuple<Guid, Delegate> handler in m_Handlers.ToArray())
            {
                if (handler.Item2 is THandler)
                {
                    handler.Item2.DynamicInvoke(this, args);
                }
            }
        }
    }
}
