/*
 * Checks that handlers wrapped by EventShim1.Create receive the acquired samples as arrays, for
 * chunked and shared-memory acquisitions in another AppDomain and for chunked ones in this domain.
 * xUnit builds a new instance for each test, so m_Received and both digitizers start fresh each
 * time.
 */
using Agilent.MMRXInputDigitizer;
using System;
using System.Collections.Generic;
using Xunit;

namespace Agilent.SAPhysics.MMRXInputDigitizer.Tests
{
    public class EventShim1Tests
    {
        private static readonly double[] m_Samples = { 1.5, -2, 3.25, 4, 5 };
        private static readonly float[] m_SamplesFloat = { 1.5f, -2, 3.25f, 4, 5 };

        private readonly List<object> m_Received = new List<object>();
        private readonly MMRXInputDigitizerAlgorithm m_Remote;
        private readonly MMRXInputDigitizerAlgorithm m_Local = new MMRXInputDigitizerAlgorithm();

        public EventShim1Tests()
        {
            Type digitizerType = typeof(MMRXInputDigitizerAlgorithm);
            // Passing the current domain's setup gives the new domain the same application base
            // and configuration as the test runner.
            m_Remote = (MMRXInputDigitizerAlgorithm)AppDomain.CreateDomain("Digitizer", null, AppDomain.CurrentDomain.SetupInformation)
                .CreateInstanceAndUnwrap(digitizerType.Assembly.FullName, digitizerType.FullName);
            m_Remote.AddCompleteEventHandler(EventShim1.Create(Receive), Guid.NewGuid());
            m_Local.AddCompleteEventHandler(EventShim1.Create(Receive), Guid.NewGuid());
        }

        private void Receive(object sender, object outputs)
        {
            ICompleteEventArgs args = (ICompleteEventArgs)outputs;
            // Cloning keeps a record that later writes into the same array cannot change.
            m_Received.Add(args.Data != null ? args.Data.Clone() : args.DataFloat.Clone());
        }

        [Fact]
        public void ChunkedDataIsJoined()
        {
            // Five samples with chunk size 2 arrive as 3 chunks, but the test expects one whole
            // array per acquisition.
            m_Remote.Acquire(m_Samples, 2);
            m_Remote.Acquire(m_SamplesFloat, 2);
            Assert.Equal(new object[] { m_Samples, m_SamplesFloat }, m_Received);
        }

        [Fact]
        public void DataIsReadFromTheSharedMemoryPool()
        {
            m_Remote.AcquireToSharedMemoryPool(m_Samples);
            m_Remote.AcquireToSharedMemoryPool(m_SamplesFloat);
            Assert.Equal(new object[] { m_Samples, m_SamplesFloat }, m_Received);
        }

        [Fact]
        public void LocalChunksAndWholeRemoteDataPassThrough()
        {
            // With chunk size 3, the local digitizer sends [1.5, -2, 3.25] and [4, 5], which are
            // expected separately. Chunk size 5 makes the remote acquisition a single chunk
            // holding every sample.
            m_Local.Acquire(m_Samples, 3);
            m_Remote.Acquire(m_Samples, 5);
            Assert.Equal(new object[] { new[] { 1.5, -2, 3.25 }, new[] { 4.0, 5 }, m_Samples }, m_Received);
        }

        [Fact]
        public void LaterAcquisitionWithAnotherPointCountGetsBufferOfItsLength()
        {
            // The second delivery must hold exactly 3 values, not a 5-element buffer.
            m_Remote.Acquire(m_Samples, 2);
            m_Remote.Acquire(new[] { 7.0, 8, 9 }, 2);
            Assert.Equal(new object[] { m_Samples, new[] { 7.0, 8, 9 } }, m_Received);
        }
    }
}
