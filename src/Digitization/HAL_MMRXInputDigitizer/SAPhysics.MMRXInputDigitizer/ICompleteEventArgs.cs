/*
 * Declares the payload of a completion event: the sampled record as double or float arrays, plus
 * measured values and over-range flags, each with a read property and a setter method.
 */
namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public interface ICompleteEventArgs
    {
        double[] Data { get; }
        void setData(double[] arg);

        float[] DataFloat { get; }
        void setDataFloat(float[] arg);

        int ActualDecimation { get; }
        void setActualDecimation(int arg);

        int AcquisitionPoints { get; }
        void setAcquisitionPoints(int arg);

        double MeasuredVrms { get; }
        void setMeasuredVrms(double arg);

        double MeasuredDcOffset { get; }
        void setMeasuredDcOffset(double arg);

        double EstimatedFreq { get; }
        void setEstimatedFreq(double arg);

        bool ADCOverRange { get; }
        void setADCOverRange(bool arg);

        bool FIROverRange { get; }
        void setFIROverRange(bool arg);

        bool AcquisitionSigLow { get; }
        void setAcquisitionSigLow(bool arg);

        /// <summary>
        /// ChunkIndex runs from 0 to ChunkCount minus 1. A ChunkCount of -1 flags shared-memory
        /// delivery, with index -1 or -2 choosing the element type.
        /// </summary>
        int ChunkIndex { get; }
        int ChunkCount { get; }
        void setChunkIndex(int chunkIndex);
        void setChunkCount(int chunkCount);
    }
}
