using System;
using System.Runtime.Serialization;

using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Configuration of the filter control which allows to filter according to frame properties.
    /// </summary>
    [Serializable]
    [Versionable(1, 0, 0)]
    internal class FrameControlConfiguration : IControlConfiguration, ISerializable
    {
		#region Public Properties

		/// <summary>
		/// This is the index of the filter group list the control belongs to.
		/// </summary>
		public int GroupIndex
		{
			get
			{
				return mGroupIndex;
			}
			set
			{
				mGroupIndex = value;
			}
		}

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public FrameControlConfiguration()
		{
		}

		/// <summary>
		/// This constructor is used by the .NET framework to
		/// restore a serialized object.
		/// </summary>
		/// <param name="info">The info object maintained by the .NET runtime.</param>
		/// <param name="context">The streaming context information provided by the .NET runtime.</param>
		protected FrameControlConfiguration( SerializationInfo info, StreamingContext context )
		{
			// The version is read before any field so that later versions can branch on it;
			// GetObjectData never adds it, so it is expected to be written by the shared
			// serialization support.
			SerializationVersion version = (SerializationVersion)info.GetValue( "SerializationVersion",
				typeof( SerializationVersion ) );

			// Patch is compared with zero, so every stored version with a non-negative patch
			// restores the group index.
			if( version.Patch >= 0 )
			{
				mGroupIndex = (int)info.GetValue( "GroupIndex", typeof( int ) );
			}
		}

		#endregion

		#region IControlConfiguration Members

		/// <summary>
		/// Returns the control type.
		/// </summary>
		public ControlType Type
		{
			get
			{
				return ControlType.FrameControl;
			}
		}

		/// <summary>
		/// .NET serialization. Stores the current state of this object in the SerializationInfo object.
		/// </summary>
		/// <param name="info">The object the state of this object is stored in.</param>
		/// <param name="context">Information about the streaming source.</param>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only the group index is stored; the control type is fixed and needs no saving.
			info.AddValue( "GroupIndex", mGroupIndex );
		}

		#endregion

		#region Private Members

		private int mGroupIndex;

		#endregion
	}
}
