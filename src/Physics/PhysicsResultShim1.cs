using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;

namespace Agilent.Physics
{
    /// <summary>
    /// Base of the result shims that a remote algorithm calls back through .NET Remoting
    /// </summary>
    public class PhysicsResultShim1 : MarshalByRefObject
    {
        /// <summary>
        /// Name of the shared memory region into which an algorithm writes a large result
        /// </summary>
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

        protected void SharedMemoryPool_Read(double[] buffer, int bufferIndex, int poolIndex, int count)
        {
            ReadSharedMemoryPool(buffer, bufferIndex, poolIndex * sizeof(double), count);
        }

        protected void SharedMemoryPool_Read(float[] buffer, int bufferIndex, int poolIndex, int count)
        {
            ReadSharedMemoryPool(buffer, bufferIndex, poolIndex * sizeof(float), count);
        }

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

        private static void ReadSharedMemoryPool<T>(T[] buffer, int bufferIndex, long position, int count) where T : struct
        {
            using (MemoryMappedFile pool = MemoryMappedFile.OpenExisting(SharedMemoryPoolName))
            using (MemoryMappedViewAccessor view = pool.CreateViewAccessor())
            {
                view.ReadArray(position, buffer, bufferIndex, count);
            }
        }
    }
}
