/*
 * Wraps one configured LIN frame event as a row of the filter table. It keeps filter-side copies
 * of the event's ID, channel, direction, name, publisher and four response flags, while the event
 * itself holds the flags the property pane edits. UpdateData pushes ID, channel and direction into
 * the event, refreshes name and publisher, clears the cached frame type and rebuilds the property
 * list, which writes the pane's flag values back into the event. Enable and Disable add the event
 * to or remove it from the model's event configuration checker. After deserialization, Bind2Model
 * must supply the model before any member that uses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Vector.CANalyzer.Serialization;
using Vector.CANalyzer.Aspects;
using Vector.CANalyzer.DatabaseUtils;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.LIN.Library;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.CANalyzer.LIN.DataExchange;

namespace Vector.CANalyzer.LIN.FilterBlock
{
	/// <summary>
	/// Frame Filter for the filter table
	/// </summary>
	[Serializable]
	[Versionable(1, 0, 0)]
	internal class FrameFilter : IConfiguredFrameFilter, IConfiguredFilter, ISerializable, IConfiguredLINFilter
	{

		#region Public Properties

		/// <summary>
		/// The underlying configure LIN frame event
		/// </summary>
		public IConfiguredLINFrame ConfiguredLINFrameEvent
		{
			get
			{
				return mConfiguredLINFrameEvent;
			}
		}
		
		/// <summary>
		/// The Type of the LIN frame (UC, ETF and Diagnostic)
		/// </summary>
		public FrameType FrameType
		{
			get
			{
				// Invalid marks the type as not yet computed. The result is cached in mFrameType
				// until UpdateData resets it, so the database is queried at most once per update.
				if (mFrameType == FrameType.Invalid)
				{
					// IDs 60 and 61 are classed as diagnostic straight away, without opening the
					// database.
					if (mLINFrameID == 60u || mLINFrameID == 61u)
					{
						mFrameType = FrameType.Diagnostic;
					}
					else
					{
                        DBLibManager dbLibManager = mModel.GetDBLibManager();
						// The channel is narrowed to ushort for the lookup. If no network exists
						// for that channel, frame stays null and the type falls through to
						// Unconditional.
						Vector.COMdbLib.ILINBus linNetwork = dbLibManager.GetLINNetworkForChannel( (ushort)mChannel );

						Vector.COMdbLib.ILINFrame frame = null;
						if ( null != linNetwork )
							frame = linNetwork.LINFrames.GetLINFrameByID(mLINFrameID);
						dbLibManager.Dispose();

						// Event-triggered is checked before the diagnostic flag, so a frame that
						// is both reports EventTriggered.
						if (frame != null && frame.FrameType == Vector.COMdbLib.LINFrameType.lftEventTriggered)
						{
							mFrameType = FrameType.EventTriggered;
						}
						else if (frame != null && frame.IsDiagnostic)
						{
							mFrameType = FrameType.Diagnostic;
						}
						else
						{
							mFrameType = FrameType.Unconditional;
						}
					}
				}
				return mFrameType;
			}
		}
		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// useDefaultPropSettings resets the event's four flags so that only valid frames match.
		/// Clone passes false so the flags it copied into the new event survive.
		/// </summary>
		public FrameFilter( IConfiguredLINFrame frameEvent, FilterModel model, bool useDefaultPropSettings )
		{
			mEnabledAfterRestart = true;
			mModel = model;
			mConfiguredLINFrameEvent = frameEvent;
			// A new filter starts with an unknown direction, which is written straight into the
			// event's DirFlag so both agree.
			mDir = new VDirection(DirectionType.Uknown);
			mConfiguredLINFrameEvent.DirFlag = mDir.ToInt();

			mFrameType = FrameType.Invalid;
			if (useDefaultPropSettings)
            {
                mConfiguredLINFrameEvent.ValidFrame = true;
                mConfiguredLINFrameEvent.CSError = false;
                mConfiguredLINFrameEvent.IllegalResponse = false;
                mConfiguredLINFrameEvent.NoResponse = false;
                mConfiguredLINFrameEvent.ConsiderResponseContent = false;
			}
			// ID and channel are copied from the event, so the event must already carry them. The
			// ID text follows the current hex/decimal view setting.
			mLINFrameID = frameEvent.LINFrameID;
			mLINFrameIDString = Helper.GetHexDecNumberAsText(mLINFrameID, ApplicationProxy.HexView);
			mChannel = frameEvent.ChannelNumber;
			// mPropertiesInitialized is still false here, so the flag properties take their values
			// from the event flags set above.
			CreateFilterProperties();
		}

        #endregion Constructor/Destructor

        #region Methods

        /// <summary>
        /// Replaces mFilterProperties with a fresh list on every call, always in the order ID,
        /// Channel, Enabled, the four flag properties, then the network properties. Each property
        /// object is created anew and given this filter.
        /// </summary>
        private void CreateFilterProperties()
        {
            mFilterProperties = new List<IFilterProperty>();

            //
            //ID
            //
            FrameFilterPropertyID fpID = new FrameFilterPropertyID(this, mModel.GetCANoeAppInterface());
            if (mPropertiesInitialized == false)
            {
                InitIDProperty(ref fpID);
            }
            mFilterProperties.Add(fpID);

            //
            //Channel
            //
            FrameFilterPropertyChannel fpChannel = new FrameFilterPropertyChannel(this, mModel.GetCANoeAppInterface());
            if (mPropertiesInitialized == false)
            {
                InitChannelProperty(ref fpChannel);
            }
            mFilterProperties.Add(fpChannel);

            //
            //Enabled
            //
            FrameFilterPropertyEnabled fpEnabled = new FrameFilterPropertyEnabled(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpEnabled);

            //
            //Valid
            //
			FramePropertyValidFrame fpValidFrame = new FramePropertyValidFrame(this, mModel.GetCANoeAppInterface());
            // The four flag properties are seeded from the event only on the first build, or after
            // RemoveNetworkProperties clears the marker. Later rebuilds skip this seeding.
            if (mPropertiesInitialized == false)
            {
				InitValidFrameProperty(ref fpValidFrame);
            }
            mFilterProperties.Add(fpValidFrame);

            //
            //No Response
            //
			FramePropertyNoResponse fpNoResponse = new FramePropertyNoResponse(this, mModel.GetCANoeAppInterface());
            if (mPropertiesInitialized == false)
            {
				InitNoResponseProperty(ref fpNoResponse);
            }
            mFilterProperties.Add(fpNoResponse);

            //
            //CS-Error
            //
			FramePropertyCSError fpCSError = new FramePropertyCSError(this, mModel.GetCANoeAppInterface());
            if (mPropertiesInitialized == false)
            {
				InitCSErrorProperty(ref fpCSError);
            }
            mFilterProperties.Add(fpCSError);

            //
            //Illegal Response
            //
			FramePropertyIllegalResponse fpIllegalResponse = new FramePropertyIllegalResponse(this, mModel.GetCANoeAppInterface());
            if (mPropertiesInitialized == false)
            {
				InitIllegalResponseProperty(ref fpIllegalResponse);
            }
            mFilterProperties.Add(fpIllegalResponse);

            AddNetworkProperties();

            // Set only after the whole list is built, so later GetProperties calls skip the Init
            // steps until RemoveNetworkProperties resets it.
            mPropertiesInitialized = true;
        }

		/// <summary>
		/// Add the properties, requiring a loaded network.
		/// </summary>
		private void AddNetworkProperties()
		{
            //
            //Database
            //
            FrameFilterPropertyDatabase fpDatabase = new FrameFilterPropertyDatabase(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpDatabase);

            //
            //Publisher
            //
            FramePropertyPublisher fpTransmitter = new FramePropertyPublisher(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpTransmitter);

            //
            //Name
            //
            FrameFilterPropertyName fpName = new FrameFilterPropertyName(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpName);

            //
            //Length
            //
			FramePropertyLength fpLength = new FramePropertyLength(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpLength);

            //
            //Frame-Type
            //
			FramePropertyFrameType fpFrameType = new FramePropertyFrameType(this, mModel.GetCANoeAppInterface());
            mFilterProperties.Add(fpFrameType);
		}

        private void InitIDProperty(ref FrameFilterPropertyID fpID)
        {
        }
        
        private void InitChannelProperty(ref FrameFilterPropertyChannel fpChannel)
        {
        }

        /// <summary>
        /// Init the IllegalResponse field
        /// </summary>
		private void InitIllegalResponseProperty(ref FramePropertyIllegalResponse fpIllegalResponse)
        {
			// Turns the event flag into the Yes/No text shown in the property pane. The Save and
			// Update methods parse this text back, so both directions must use BoolType.
			switch (mConfiguredLINFrameEvent.IllegalResponse)
            {
                case true:
                {
					fpIllegalResponse.Value = (new BoolType(eBoolType.Yes)).ToString();
                    break;
                }
                case false:
                {
					fpIllegalResponse.Value = (new BoolType(eBoolType.No)).ToString();
                    break;
                }
                default:
                {
					fpIllegalResponse.Value = (new BoolType(eBoolType.No)).ToString();
                    break;
                }
            }
        }
        
        /// <summary>
        /// Init the NO response field
        /// </summary>
		private void InitNoResponseProperty(ref FramePropertyNoResponse fpNoResponse)
        {
			// Same Yes/No mapping as the illegal-response property, here for the event's
			// NoResponse flag.
			switch (mConfiguredLINFrameEvent.NoResponse)
			{
				case true:
				{
					fpNoResponse.Value = (new BoolType(eBoolType.Yes)).ToString();
					break;
				}
				case false:
				{
					fpNoResponse.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
				default:
				{
					fpNoResponse.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
			}
        }
        
        /// <summary>
        /// Init the valid frame field
        /// </summary>
		private void InitValidFrameProperty(ref FramePropertyValidFrame fpValidFrame)
        {
			// Same Yes/No mapping, here for the event's ValidFrame flag.
			switch (mConfiguredLINFrameEvent.ValidFrame)
			{
				case true:
				{
					fpValidFrame.Value = (new BoolType(eBoolType.Yes)).ToString();
					break;
				}
				case false:
				{
					fpValidFrame.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
				default:
				{
					fpValidFrame.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
			}
        }

		private void InitCSErrorProperty(ref FramePropertyCSError fpCSerror)
        {
			// Same Yes/No mapping, here for the event's CSError flag.
			switch (mConfiguredLINFrameEvent.CSError)
			{
				case true:
				{
					fpCSerror.Value = (new BoolType(eBoolType.Yes)).ToString();
					break;
				}
				case false:
				{
					fpCSerror.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
				default:
				{
					fpCSerror.Value = (new BoolType(eBoolType.No)).ToString();
					break;
				}
			}
        }

        public void NotifyPropertyChanged()
        {
            // Sends an empty property name. Every setter in this class uses this overload except
            // Channel.
            mModel.RaisePropertyChangedEvent(this, string.Empty);
        }

        public void NotifyPropertyChanged(string property)
        {
            mModel.RaisePropertyChangedEvent(this, property);
        }

        public bool Enabled
        {
            get
            {
                return mEnabled;
            }
            set
            {
                // The model is told before mEnabled changes, so while EnableFilter runs this
                // filter still reports its old Enabled value. The change is announced even when
                // the value is the same.
                mModel.EnableFilter(this, value);
                mEnabled = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// the name of the filter
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
            private set
            {
                mName = value;
            }
        }

        public uint LINFrameID
        {
            get
            {
                return mLINFrameID;
            }
            set
            {
                // Only the filter-side ID changes here; the event's LINFrameID is updated by
                // UpdateData.
                mLINFrameID = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// as string
        /// </summary>
        public string LINFrameIDString
		{
			get
			{
                // Reformatted on every read, so the text follows the current hex/decimal view even
                // if the ID was set numerically.
                mLINFrameIDString = Helper.GetHexDecNumberAsText(mLINFrameID, ApplicationProxy.HexView);
				return mLINFrameIDString;
			}

			set
			{
                int parsedId = Helper.GetHexDecNumberFromText(value, ApplicationProxy.HexView);
				// A negative parse result is clamped, so text yielding -1 gives ID 0. The stored
				// text is then regenerated from the number rather than kept as typed.
				if(0 > parsedId)
				{
					parsedId = 0;
				}
				mLINFrameID = (uint)parsedId;
                mLINFrameIDString = Helper.GetHexDecNumberAsText(mLINFrameID, ApplicationProxy.HexView);
                NotifyPropertyChanged();
			}
		}

        public uint Channel
        {
            get
            {
                return mChannel;
            }
            set
            {
                mChannel = value;
                // Only this setter names its property in the change notification.
                NotifyPropertyChanged("Channel");
            }
        }

        /// <summary>
        /// Valid frame Flag
        /// </summary>
        public bool ValidFrame
        {
            get
            {
                return mValidFrame;
            }
            set
            {
				// The four flag setters notify only on an actual change. These fields are
				// filter-side copies and don't write the event's flags.
				if ( value != mValidFrame )
				{
					mValidFrame = value;
					NotifyPropertyChanged();
				}
            }
        }

		/// <summary>
		/// No Response Flag
		/// </summary>
        public bool NoResponse
        {
            get
            {
                return mNoResponse;
            }
            set
            {
                if ( value != mNoResponse )
				{
					mNoResponse = value;
					NotifyPropertyChanged();
				}
            }
        }

		/// <summary>
		/// CS Error Flag
		/// </summary>
        public bool CsError
        {
            get
            {
                return mCsError;
            }
            set
            {
                if ( value != mCsError )
				{
                    mCsError = value;
                    NotifyPropertyChanged();
				}
            }
        }

		/// <summary>
		/// Illegal Response Flag
		/// </summary>
        public bool IllegalResponse
        {
            get
            {
                return mIllegalResponse;
            }
            set
            {
                if ( value != mIllegalResponse )
				{
                    mIllegalResponse = value;
                    NotifyPropertyChanged();
				}
            }
		}

		/// <summary>
		/// Direction as string
		/// </summary>
		public string Direction
		{
			get
			{
				return mDir.Text;
			}
			set
			{
				// The filter's VDirection and the event's DirFlag are updated together. This
				// matters because deserialization restores the direction from DirFlag.
				mDir.Text = value;
                mConfiguredLINFrameEvent.DirFlag = mDir.ToInt();
                NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// returns the frame publisher (transmitter)
		/// </summary>
		public string Publisher
		{
			get
			{
				return mPublisher;
			}
		}

        /// <summary>
        /// Passes all current LIF data to the underlying IConfiguredLINFrame instance.
        /// </summary>
        public void UpdateData()
        {
            // ID, channel and direction go into the event first, so GetPublisher looks up the
            // frame by the new ID and channel.
            mConfiguredLINFrameEvent.LINFrameID = LINFrameID;

            mConfiguredLINFrameEvent.ChannelNumber = Channel;
            mConfiguredLINFrameEvent.DirFlag = mDir.ToInt();

			if(mConfiguredLINFrameEvent.GetSymbolicData() != null)
			{
				mName = mConfiguredLINFrameEvent.GetSymbolicData().Name;
				mPublisher = GetPublisher();
			}
			else
			{
				// Without symbolic data, the name falls back to the unknown-message text and the
				// publisher is empty.
				mName = LFBStrings.TEXT_MSG_UNKNOWN;
				mPublisher = string.Empty;
			}

            // Clearing the cached frame type makes the FrameType getter query again for the
            // possibly changed ID and channel.
            mFrameType = FrameType.Invalid;
            UpdateFrameFilterProperties();
        }

		/// <summary>
		/// This methods updates the frame filter properties saving the values given in the database property pane
		/// </summary>
		private void UpdateFrameFilterProperties()
		{
			//save and throw away old properties
            List<IFilterProperty> props = GetProperties();

			// update event configurations
			foreach (IFilterProperty oldProp in props)
			{
				// GetProperties has just rebuilt the list, and each flag property's current Yes/No
				// text is written into the matching event flag. Each helper ignores property types
				// it doesn't handle.
				UpdateCSErrorProperty(oldProp);
				UpdateValidFrameFilterProperty(oldProp);
				UpdateNoResponseFilterProperty(oldProp);
				UpdateIllegalResponseFilterProperty(oldProp);
			}
			// Runs after the flags are in the event, so the rebuild it performs seeds the new
			// properties from those same values.
			RemoveNetworkProperties();
		}

		/// <summary>
		/// This method clears the network properties.
		/// </summary>
		private void RemoveNetworkProperties()
		{
			// These defaults apply only if the list has no property of that kind: a valid frame
			// with the other three flags off.
			bool validFrame = true, noResponse = false, illegalResponse = false, csError = false;

			// Reads the flag values out of the current list before it is discarded.
			SetOldEventPropertyValues( ref validFrame, ref noResponse, ref illegalResponse, ref csError );

			mFilterProperties.Clear();
			mFilterProperties = null;
			// Resetting the marker makes CreateFilterProperties seed the new flag properties from
			// the event again.
			mPropertiesInitialized = false;
			CreateFilterProperties();

			// The saved values are written back after the rebuild, so the event ends with the
			// values the old properties held.
			mConfiguredLINFrameEvent.ValidFrame = validFrame;
			mConfiguredLINFrameEvent.NoResponse = noResponse;
			mConfiguredLINFrameEvent.IllegalResponse = illegalResponse;
			mConfiguredLINFrameEvent.CSError = csError;
		}

		private void SetOldEventPropertyValues( ref bool validFrame, ref bool noResponse, ref bool illegalResponse, ref bool csError )
		{
			//set old event properties
			foreach (IFilterProperty oldProp in mFilterProperties)
			{
				// Walks the whole list. If a property kind appears more than once, the last one
				// found wins.
				validFrame = SaveValidFrameProp(validFrame, oldProp);

				noResponse = SaveNoResponeFrameProp(noResponse, oldProp);

				illegalResponse = SaveIllegalResponseFrameProp(illegalResponse, oldProp);

				csError = SaveCSErrorFrameProp(csError, oldProp);
			}
		}

		private static bool SaveCSErrorFrameProp(bool csError, IFilterProperty oldProp)
		{
			// Returns the Yes/No state of a CS-error property, or the incoming value unchanged for
			// any other property type. The parser starts at No, so any text other than Yes counts
			// as false.
			FramePropertyCSError tmpProp = oldProp as FramePropertyCSError;
			if (tmpProp != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(tmpProp.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					csError = true;
				}
				else
				{
					csError = false;
				}
			}
			return csError;
		}

		private static bool SaveIllegalResponseFrameProp(bool illegalResponse, IFilterProperty oldProp)
		{
			// Same pattern as SaveCSErrorFrameProp, for the illegal-response property.
			FramePropertyIllegalResponse tmpProp = oldProp as FramePropertyIllegalResponse;
			if (tmpProp != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(tmpProp.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					illegalResponse = true;
				}
				else
				{
					illegalResponse = false;
				}
			}
			return illegalResponse;
		}

		private static bool SaveNoResponeFrameProp(bool noResponse, IFilterProperty oldProp)
		{
			// Same pattern, for the no-response property.
			FramePropertyNoResponse tmpProp = oldProp as FramePropertyNoResponse;
			if (tmpProp != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(tmpProp.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					noResponse = true;
				}
				else
				{
					noResponse = false;
				}
			}
			return noResponse;
		}

		private static bool SaveValidFrameProp(bool validFrame, IFilterProperty oldProp)
		{
			// Same pattern, for the valid-frame property. Here the default passed in by
			// RemoveNetworkProperties is true.
			FramePropertyValidFrame tmpProp = oldProp as FramePropertyValidFrame;
			if (tmpProp != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(tmpProp.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					validFrame = true;
				}
				else
				{
					validFrame = false;
				}
			}
			return validFrame;
		}


		private void UpdateIllegalResponseFilterProperty(IFilterProperty prop)
		{
			// Writes the property's Yes/No text into the event's IllegalResponse flag. Other
			// property types leave the event untouched, and text other than Yes means false.
			FramePropertyIllegalResponse propIllegalResponse = prop as FramePropertyIllegalResponse;
			if (propIllegalResponse != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(propIllegalResponse.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					mConfiguredLINFrameEvent.IllegalResponse = true;
				}
				else
				{
					mConfiguredLINFrameEvent.IllegalResponse = false;
				}
			}
		}

		private void UpdateNoResponseFilterProperty(IFilterProperty prop)
		{
			// Same as the illegal-response update, for the event's NoResponse flag.
			FramePropertyNoResponse propNoResponse = prop as FramePropertyNoResponse;
			if (propNoResponse != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(propNoResponse.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					mConfiguredLINFrameEvent.NoResponse = true;
				}
				else
				{
					mConfiguredLINFrameEvent.NoResponse = false;
				}
			}
		}

		private void UpdateValidFrameFilterProperty(IFilterProperty prop)
		{
			// Same pattern, for the event's ValidFrame flag.
			FramePropertyValidFrame propValidFrame = prop as FramePropertyValidFrame;
			if (propValidFrame != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(propValidFrame.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					mConfiguredLINFrameEvent.ValidFrame = true;
				}
				else
				{
					mConfiguredLINFrameEvent.ValidFrame = false;
				}
			}
		}

		private void UpdateCSErrorProperty(IFilterProperty prop)
		{
			// Same pattern, for the event's CSError flag.
			FramePropertyCSError propCSError = prop as FramePropertyCSError;
			if (propCSError != null)
			{
				BoolType localBoolType = new BoolType(eBoolType.No);
				localBoolType.InitFromString(propCSError.Value);

				if (localBoolType.BoolTypeValue == eBoolType.Yes)
				{
					mConfiguredLINFrameEvent.CSError = true;
				}
				else
				{
					mConfiguredLINFrameEvent.CSError = false;
				}
			}
		}

		/// <summary>
		/// This method binds the filter to the given model.
		/// </summary>
        /// <param name="m">ptr to the model</param>
        public void Bind2Model(FilterModel m)
        {
            // After deserialization, mModel is null until this runs. It must therefore come before
            // Enabled, Enable, Disable, Clone, GetProperties, or FrameType for IDs other than 60
            // and 61.
            mModel = m;
            m.AddFrameFilter(this);
        }

        public List<IFilterProperty> GetProperties()
        {
			// The list is rebuilt on each call, so every call returns new property objects rather
			// than updating the old ones.
			CreateFilterProperties();
            return mFilterProperties;
        }

		/// <summary>
		/// This constructor is used by the .NET framework to
		/// restore a serialized object.
		/// </summary>
		/// <param name="info">The info object maintained by the .NET runtime.</param>
		/// <param name="context">The streaming context information provided by the .NET runtime.</param>
		protected FrameFilter(SerializationInfo info, StreamingContext context)
		{
			try
			{
				SerializationVersion version = (SerializationVersion)info.GetValue("SerializationVersion", typeof(SerializationVersion));

				if (version.Patch >= 0)
				{
					// Only the event and Enabled are read back. ID, channel and direction are
					// derived from the event, while mModel and the property list stay unset.
					mConfiguredLINFrameEvent = (IConfiguredLINFrame)info.GetValue("ConfiguredFrameEvent", typeof(IConfiguredLINFrame));
					mEnabled = (bool)info.GetValue("Enabled", typeof(bool));

					mDir = new VDirection(mConfiguredLINFrameEvent.DirFlag);
					mLINFrameID = mConfiguredLINFrameEvent.LINFrameID;
					// Left empty because the LINFrameIDString getter regenerates the text from the
					// ID.
					mLINFrameIDString = "";
					mChannel = mConfiguredLINFrameEvent.ChannelNumber;

					// A filter saved as enabled loads with mEnabled true and mEnabledAfterRestart
					// false, so its first Enable call passes the early return and registers the
					// event again. A filter saved as disabled loads with mEnabled false, so Enable
					// registers it as usual.
					mEnabledAfterRestart = !mEnabled;
				}
			}
			catch (Exception e)
			{
				// Any failure is shown to the user and then rethrown, so deserialization still
				// fails.
				MessageBox.Show(e.ToString());
				throw;
			}
		}

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the event and the Enabled state are written. The four filter-side flags, name,
            // publisher and frame type are rebuilt or left at their defaults after loading.
            info.AddValue("ConfiguredFrameEvent", mConfiguredLINFrameEvent);
            info.AddValue("Enabled", Enabled);
        }

		public void Enable()
		{
			// Registers the event only when the filter is not already active. The after-restart
			// marker lets a filter loaded as enabled register once even though mEnabled is already
			// true.
			if (mEnabled && mEnabledAfterRestart)
			{
				return;
			}

			mEnabled = true;
			mEnabledAfterRestart = true;

			mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(mConfiguredLINFrameEvent);
		}

		public void Disable()
		{
			// A disabled filter returns early, so the event is removed from the checker at most
			// once per enable. mEnabledAfterRestart is left unchanged.
			if (!mEnabled)
			{
				return;				
			}

			mEnabled = false;
			mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(mConfiguredLINFrameEvent);
		}

		public void Destroy()
		{
			// Disposes the underlying event. Members that use the event must not run afterwards.
			mConfiguredLINFrameEvent.Dispose();
		}

		/// <summary>
		/// Retrieves the underlying event instance
		/// </summary>
		public IConfiguredEvent ConfigEvent
		{
			get
			{
				return mConfiguredLINFrameEvent;
			}
		}

		/// <summary>
		/// Creates a clone of this instance
		/// </summary>
		/// <returns></returns>
		public IConfiguredFrameFilter Clone()
		{
            // The clone gets a new event from the factory with the same ID and channel, and the
            // four event flags are copied. Direction is not copied, so the clone starts with an
            // unknown direction.
            IConfiguredLINFrame newEvent = mModel.GetCANoeAppInterface().ConfiguredEventFactory.CreateLINConfiguredFrame(LINFrameID, Channel) as IConfiguredLINFrame;
            newEvent.CSError = ConfiguredLINFrameEvent.CSError;
            newEvent.ValidFrame = ConfiguredLINFrameEvent.ValidFrame;
            newEvent.IllegalResponse = ConfiguredLINFrameEvent.IllegalResponse;
            newEvent.NoResponse = ConfiguredLINFrameEvent.NoResponse;

			// useDefaultPropSettings is false so the copied flags aren't overwritten by the
			// defaults. Setting Enabled on the clone goes through the model's EnableFilter.
			IConfiguredFrameFilter newFilter = new FrameFilter(newEvent, mModel, false);
			newFilter.Enabled = Enabled;
			newFilter.ValidFrame = ValidFrame;
			newFilter.NoResponse = NoResponse;
			newFilter.IllegalResponse = IllegalResponse;
			newFilter.CsError = CsError;
			return newFilter;
		}

        private string GetPublisher()
        {
            using (DBLibManager lDBLibManager = new DBLibManager(mModel.GetCANoeAppInterface().Database))
            {
                if (null == lDBLibManager)
                    return string.Empty;

                // Looks the frame up by the event's channel and ID, not the filter fields;
                // UpdateData copies those into the event before calling here.
                Vector.COMdbLib.ILINBus lLinNetwork = lDBLibManager.GetLINNetworkForChannel((ushort)mConfiguredLINFrameEvent.ChannelNumber);
                if (null != lLinNetwork)
                {
                    Vector.COMdbLib.ILINFrame lLinFrame = lLinNetwork.LINFrames.GetLINFrameByID(mConfiguredLINFrameEvent.LINFrameID);
                    if (null == lLinFrame)
                        return string.Empty;
                    // With no transmitter or more than one, no single publisher is shown, so the
                    // text is empty.
                    if (lLinFrame.TxNodes.Count != 1)
                        return string.Empty;
                    // The name of the single transmitting node is returned as the publisher.
                    return lLinFrame.TxNodes.get_Node(0).Name;
                }
                else
                { 
                    return string.Empty;
                }
            }
        }

        public static Image GetIcon(FrameType frameType)
        {
            // Invalid and any unlisted value fall back to the plain LIN message icon, the same one
            // used for Unconditional.
            switch (frameType)
            {
                case FrameType.Unconditional:
                {
                    return LFBResources.messageLIN;
                }
                case FrameType.EventTriggered:
                {
                    return LFBResources.LINEventTriggeredFrame;
                }
                case FrameType.Diagnostic:
                {
                    return LFBResources.LINDiagnosticFrame;
                }
                default:
                {
                    return LFBResources.messageLIN;
                }
            }
        }
        #endregion

        #region Members

        private FilterModel mModel;

        /// <summary>
        /// While false, CreateFilterProperties seeds the flag properties from the event. It becomes
        /// true after each full build.
        /// </summary>
        private bool mPropertiesInitialized = false;

        /// <summary>
        /// Reference to the underlying ConfiguredLINFrame
        /// </summary>
        private IConfiguredLINFrame mConfiguredLINFrameEvent;
        
        /// <summary>
        /// List of the FilterProperties
        /// </summary>
        private List<IFilterProperty> mFilterProperties;

        /// <summary>
        /// store the frametype information until the filter exits,
        /// </summary>
        private FrameType mFrameType = FrameType.Invalid;

        /// <summary>
        /// True after construction or Enable. After deserialization it holds the inverse of the
        /// saved Enabled state, which decides whether Enable returns early.
        /// </summary>
        private bool mEnabledAfterRestart;
        private bool mEnabled = false;
        private string mName;
        /// <summary>
        /// The filter-side ID. It starts from the event and reaches the event again only through
        /// UpdateData.
        /// </summary>
        private uint mLINFrameID;
        private string mLINFrameIDString;
        private uint mChannel;

        /// <summary>
        /// Filter-side flag copies with change notification. They are separate from the event flags
        /// that the flag properties write.
        /// </summary>
        private bool mValidFrame;
        private bool mNoResponse;
        private bool mCsError;
        private bool mIllegalResponse;
        private VDirection mDir;

        /// <summary>
        /// Publisher for "Transmitter" filter property
        /// </summary>
        private string mPublisher;

        #endregion
    }
}
