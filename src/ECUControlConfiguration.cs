/*
 * Holds the one setting of an ECU control, a group index, which starts at 0, and serializes it
 * through ISerializable. Type always reports ControlType.ECUControl.
 */
using System;
using Vector.CANalyzer.Serialization;
using System.Runtime.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// ECU control configuration.
    /// </summary>
    [Serializable, Vector.CANalyzer.Serialization.Versionable(1, 0, 0)]
    class ECUControlConfiguration : IControlConfiguration, ISerializable
    {
        private int mGroupIndex;
        public int GroupIndex
        {
            get { return mGroupIndex; }
            set { mGroupIndex = value; } 
        }

        public ECUControlConfiguration()
        {
            mGroupIndex = 0;
        }

        /// <summary>
        /// Deserialization constructor: it reads the SerializationVersion entry first, and
        /// GroupIndex is restored only when the version check passes; otherwise the field keeps its
        /// default of 0.
        /// </summary>
        protected ECUControlConfiguration(SerializationInfo info, StreamingContext context)
        {
            // since V1.0.0
            SerializationVersion version = (SerializationVersion)info.GetValue("SerializationVersion", typeof(SerializationVersion));
            if (version.Patch >= 0)
            {
                mGroupIndex = (int)info.GetValue("GroupIndex", typeof(int));
            }
        }

        public ControlType Type
        {
            get { return ControlType.ECUControl; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes GroupIndex under the same key that the deserialization constructor reads
            // back.
            info.AddValue("GroupIndex", mGroupIndex);
        }
    }
}
