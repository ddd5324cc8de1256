/*
 * Runs a demo that feeds samples from the command line to the MMRX input digitizer and prints each
 * Complete event it reports. Samples are parsed with the invariant culture and may be preceded by
 * --chunk and a chunk size, which defaults to 2. One digitizer lives in a new AppDomain and is
 * used through a remoting proxy; the other lives in this domain. Both get Print wrapped by
 * EventShim1.Create. The remote one runs chunked and shared-memory acquisitions of doubles and
 * then floats; the local one runs chunked doubles.
 */
using Agilent.MMRXInputDigitizer;
using Agilent.SAPhysics.MMRXInputDigitizer;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;

namespace Agilent.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // For "--chunk 3 1.5 2", skip is 2, chunkSize is 3 and the samples are 1.5 and 2.
            int skip = args.Length > 1 && args[0] == "--chunk" ? 2 : 0;
            int chunkSize = skip == 2 ? int.Parse(args[1]) : 2;
            double[] samples = args.Skip(skip).Select(arg => double.Parse(arg, CultureInfo.InvariantCulture)).ToArray();
            float[] samplesFloat = samples.Select(sample => (float)sample).ToArray();

            Type digitizerType = typeof(MMRXInputDigitizerAlgorithm);
            MMRXInputDigitizerAlgorithm remote = (MMRXInputDigitizerAlgorithm)AppDomain.CreateDomain("Digitizer").CreateInstanceAndUnwrap(digitizerType.Assembly.FullName, digitizerType.FullName);
            MMRXInputDigitizerAlgorithm local = new MMRXInputDigitizerAlgorithm();
            remote.AddCompleteEventHandler(EventShim1.Create(Print), Guid.NewGuid());
            local.AddCompleteEventHandler(EventShim1.Create(Print), Guid.NewGuid());

            Console.WriteLine("Chunked doubles, chunk size {0}:", chunkSize);
            remote.Acquire(samples, chunkSize);
            Console.WriteLine("Chunked floats:");
            remote.Acquire(samplesFloat, chunkSize);
            Console.WriteLine("Shared memory pool, doubles:");
            remote.AcquireToSharedMemoryPool(samples);
            Console.WriteLine("Shared memory pool, floats:");
            remote.AcquireToSharedMemoryPool(samplesFloat);
            Console.WriteLine("Chunked doubles from a digitizer in this AppDomain:");
            local.Acquire(samples, chunkSize);
        }

        private static void Print(object sender, object outputs)
        {
            // The sender is reported as remote when it is a transparent proxy, meaning the object
            // lives in another AppDomain; a null Data means DataFloat is printed instead.
            ICompleteEventArgs args = (ICompleteEventArgs)outputs;
            Console.WriteLine("  {0} sender, {1} points, ChunkIndex {2}, ChunkCount {3}: {4}",
                RemotingServices.IsTransparentProxy(sender) ? "remote" : "local", args.AcquisitionPoints, args.ChunkIndex, args.ChunkCount,
                args.Data != null ? "Data " + string.Join(" ", args.Data) : "DataFloat " + string.Join(" ", args.DataFloat));
        }
    }
}
