/*
 * Provides a remotable base class with static output buffer lists for double and float results,
 * plus a reader for the named shared memory pool. Static fields are shared by every instance in
 * one AppDomain. Both typed allocate methods route to one generic helper.
 */
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;

namespace Agilent.Physics
{
    public class PhysicsResultShim1 : MarshalByRefObject
    {
        public const string SharedMemoryPoolName = "Agilent.Physics.SharedMemoryPool";

        protected static List<double[]> m_OutputBuffersDouble = new List<double[]>();
        protected static List<float[]> m_OutputBuffersFloat = new List<float[]>();

        protected void AllocateOutputBufferDoubleIfNeeded(List<double[]> buffers, int points, int index)
        {
            AllocateOutputBufferIfNeeded(buffers, points, index);
        }

        protected void AllocateOutputBufferFloatIfNeeded(List<float[]> buffers, int points, int index)
        {
            AllocateOutputBufferIfNeeded(buffers, points, index);
        }

        protected void SharedMemoryPool_Read<T>(T[] buffer, int bufferIndex, long poolPosition, int count) where T : struct
        {
            // The pool must already exist under SharedMemoryPoolName; poolPosition is a byte
            // offset and count is an element count.
            using (MemoryMappedFile pool = MemoryMappedFile.OpenExisting(SharedMemoryPoolName))
            using (MemoryMappedViewAccessor view = pool.CreateViewAccessor())
            {
                view.ReadArray(poolPosition, buffer, bufferIndex, count);
            }
        }

        /// <summary>
        /// Pads the list with nulls up to index, then replaces the slot only when it is null or has
        /// another length. For example, an empty list with index 1 and 5 points gives [null, new
        /// T[5]].
        /// </summary>
        private static void AllocateOutputBufferIfNeeded<T>(List<T[]> buffers, int points, int index)
        {
            while (buffers.Count <= index)
            {
                buffers.Add(null);
            }
            if (buffers[index] == null || buffers[index].Length != points)
            {
                buffers[index] = new T[points];
            }
        }
    }
}
