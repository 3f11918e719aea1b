/*
 * Holds the settings of the service event filter view and persists them through ISerializable. The
 * protected constructor restores GroupIndex from stored values, and GetObjectData writes it back
 * under the same key.
 */
using System;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    [Serializable]
    [Versionable( 1, 0, 0 )]
    internal class EventControlConfiguration : IControlConfiguration, ISerializable
    {
        #region public (IControlConfiguration interface)

        public int GroupIndex { get; set; }

        #endregion

        public EventControlConfiguration()
        {
        }

        public ControlType Type
        {
            get
            {
                return ( ControlType.ServiceEventControl );
            }
        }

        #region Serialization

        /// <summary>
        /// Deserialization constructor. It reads the SerializationVersion entry before GroupIndex,
        /// so both entries must be in the stored data, or SerializationInfo.GetValue throws.
        /// </summary>
        protected EventControlConfiguration( SerializationInfo info, StreamingContext context )
        {
            SerializationVersion versionInfo = (SerializationVersion)info.GetValue( "SerializationVersion", typeof( SerializationVersion ) );

            if ( versionInfo.Patch >= 0 )
            {
                GroupIndex = (int)info.GetValue( "GroupIndex", typeof( int ) );
            }
        }

        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            info.AddValue( "GroupIndex", GroupIndex );
        }

        #endregion
    }
}
