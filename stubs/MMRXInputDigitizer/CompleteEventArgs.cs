// Event args of the MMRX input digitizer stand-in: the outputs of one Complete event.
using Agilent.SAPhysics.MMRXInputDigitizer;
using System;

namespace Agilent.MMRXInputDigitizer
{
    [Serializable]
    public class CompleteEventArgs : ICompleteEventArgs
    {
        public CompleteEventArgs(Array data, int acquisitionPoints, int chunkIndex, int chunkCount)
        {
            Data = data as double[];
            DataFloat = data as float[];
            AcquisitionPoints = acquisitionPoints;
            ChunkIndex = chunkIndex;
            ChunkCount = chunkCount;
        }

        public double[] Data { get; set; }
        public void setData(double[] arg) { Data = arg; }

        public float[] DataFloat { get; set; }
        public void setDataFloat(float[] arg) { DataFloat = arg; }

        public int ActualDecimation { get; set; }
        public void setActualDecimation(int arg) { ActualDecimation = arg; }

        public int AcquisitionPoints { get; set; }
        public void setAcquisitionPoints(int arg) { AcquisitionPoints = arg; }

        public double MeasuredVrms { get; set; }
        public void setMeasuredVrms(double arg) { MeasuredVrms = arg; }

        public double MeasuredDcOffset { get; set; }
        public void setMeasuredDcOffset(double arg) { MeasuredDcOffset = arg; }

        public double EstimatedFreq { get; set; }
        public void setEstimatedFreq(double arg) { EstimatedFreq = arg; }

        public bool ADCOverRange { get; set; }
        public void setADCOverRange(bool arg) { ADCOverRange = arg; }

        public bool FIROverRange { get; set; }
        public void setFIROverRange(bool arg) { FIROverRange = arg; }

        public bool AcquisitionSigLow { get; set; }
        public void setAcquisitionSigLow(bool arg) { AcquisitionSigLow = arg; }

        public int ChunkIndex { get; set; }
        public int ChunkCount { get; set; }
        public void setChunkIndex(int chunkIndex) { ChunkIndex = chunkIndex; }
        public void setChunkCount(int chunkCount) { ChunkCount = chunkCount; }
    }
}
