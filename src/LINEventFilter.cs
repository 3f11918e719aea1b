/*
 * Wraps one configured LIN event of the checker engine as a filter row that a FilterModel lists,
 * activates and serializes. The event type and channel come from the configured event, and
 * UpdateData derives the display name from the type and writes the channel back. Setting Enabled
 * stores a three-state flag, turns it into on or off according to the component's pass or block
 * mode, and hands that result to the model. Enable and Disable register and unregister the
 * configured event with the checker engine. After deserialization, Bind2Model must supply the
 * model before any member that uses it runs.
 */
using System;
using System.Windows.Forms;

using System.Runtime.Serialization;
using Vector.CANalyzer.Checks;
using Vector.CANalyzer.LIN.FilterBlock.Strings;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Implementation of LIN error event filter
    /// </summary>
    [System.SerializableAttribute()]
    [Versionable(1, 0, 0)]
    internal class LINEventFilter : IConfiguredLINEventFilter, ISerializable
    {
        /// <summary>
        /// Set by the constructor or by Bind2Model; deserialization does not restore it.
        /// </summary>
        private FilterModel mModel;
        private IConfiguredLINEvent mConfigEvent;
        private eLINEventFilterType mLINFilterEventType;
        /// <summary>
        /// Together with mEnabledEvFilter, this decides whether Enable registers the event again;
        /// deserialization sets it to the negation of the restored enabled state.
        /// </summary>
        private bool mEnabledAfterRestart;

        private bool mEnabledEvFilter;
        /// <summary>
        /// This three-state flag is shown to the user, and ActivationFlag2EnableState turns it into
        /// on or off.
        /// </summary>
        private ActivationFlag mEnabled;

        private string mName;

        private UInt32 mChannel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="confEvent"></param>
        /// <param name="model"></param>
        public LINEventFilter(IConfiguredLINEvent confEvent, FilterModel model)
        {
            mModel = model;
            this.mEnabledAfterRestart = true;
            mEnabled = ActivationFlag.Ignored;
            mEnabledEvFilter = false;
            mConfigEvent = confEvent;
            mLINFilterEventType = (eLINEventFilterType)mConfigEvent.FilterEventType;
            mChannel = confEvent.ChannelNumber;
            // Writes the channel back to the configured event and fills in the display name.
            this.UpdateData();
        }

        /// <summary>
        /// Get Enabled Event Filter
        /// </summary>
        public bool EnabledEvFilter
        {
            get
            {
                return mEnabledEvFilter;
            }
        }

        /// <summary>
        /// Get Display String For Enabled Event Filter
        /// </summary>
        public ActivationFlagPresenter Enabled
        {
            get
            {
                // Each read creates a new presenter around the current flag.
                return new ActivationFlagPresenter(mEnabled);
            }
            set
            {
                mEnabled = value.Value;
                // The same flag can mean on or off, depending on whether the component runs as a
                // pass filter or as a block filter.
                bool isPassFilter = mModel.GetLINFBComponent().ComponentConfiguration.FilterMode == OperationMode.PassFilter;
                bool enabled = ActivationFlag2EnableState(isPassFilter, mEnabled);

                mModel.EnableFilter(this, enabled);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Event Type
        /// </summary>
        public eLINEventFilterType LINEventType
        {
            get { return mLINFilterEventType; }
        }
        /// <summary>
        /// Convert ActivationFlag to Enabling State
        /// </summary>
        /// <param name="isPassFilter">Is PassFilter</param>
        /// <param name="flag">Activation Flag</param>
        /// <returns>Enabling State</returns>
        private bool ActivationFlag2EnableState(bool isPassFilter, ActivationFlag flag)
        {
            // In case of PassFilter only true is: 'Ignore' or 'Enabled'.
            if (isPassFilter)
            {
                // Ignored gives true here but false for a block filter, so switching the mode
                // changes its effect; Enabled gives true and Disabled gives false in both modes.
                return ((flag == ActivationFlag.Ignored) || (flag == ActivationFlag.Enabled));
            }

            // In case of Filter the only false is 'Ignore'.
            return !((flag == ActivationFlag.Ignored) || (flag == ActivationFlag.Disabled));
        }
        /// <summary>
        /// Names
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

        /// <summary>
        /// Channel
        /// </summary>
        public uint Channel
        {
            set
            {
                // Only stores the value and notifies; the configured event gets the new channel
                // when UpdateData runs.
                mChannel = value;
             
                this.NotifyPropertyChanged();
            }
            get
            {
                return mChannel;
            }
        }

        /// <summary>
        /// Enable Connection
        /// </summary>
        public void Enable()
        {
            // Do not add twice to checker engine.
            if (!mEnabledEvFilter || !mEnabledAfterRestart)
            {
                // The guard also passes for a filter that was deserialized as enabled, because
                // mEnabledAfterRestart is then false. Its event is registered once, and both flags
                // end up true, so a second call does nothing.
                mEnabledEvFilter = true;
                mEnabledAfterRestart = true;
                mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(mConfigEvent);
            }
        }
        /// <summary>
        /// Disable Connection
        /// </summary>
        public void Disable()
        {
            // Unregisters only when the filter is recorded as enabled, and leaves
            // mEnabledAfterRestart unchanged.
            if (mEnabledEvFilter)
            {
                mEnabledEvFilter = false;
                mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(mConfigEvent);
            }
        }
        /// <summary>
        /// Destroy
        /// </summary>
        public void Destroy()
        {
            // Only disposes the configured event; removal from the checker engine happens through
            // Disable.
            mConfigEvent.Dispose();
        }

        public void UpdateData()
        {
          
            mConfigEvent.ChannelNumber =  Channel;
            // Event types that are not listed keep the previous name, which is null for a new
            // filter.
            switch (mLINFilterEventType)
            {
                case eLINEventFilterType.ReceiveError:
                    mName = LFBStrings.CMD_ADD_RECEIVE_ERROR_FILTER;
                    break;
                case eLINEventFilterType.SyncError:
                    mName = LFBStrings.CMD_ADD_SYNC_ERROR_FILTER;
                    break;
                case eLINEventFilterType.LongDominantSignal:
                    mName = LFBStrings.CMD_ADD_LONG_DOM_SIGNAL_FILTER;
                    break;
                    case eLINEventFilterType.SpikeEvent:
                    mName = LFBStrings.CMD_ADD_SPIKE_EVENT_FILTER;
                    break;
                case eLINEventFilterType.WakeUpSignal:
                    mName = LFBStrings.CMD_ADD_WAKE_UP_SIGNAL_FILTER;
                    break;
                case eLINEventFilterType.SleepCommand:
                    mName = LFBStrings.CMD_ADD_GO_TO_SLEEP_FILTER;
                    break;
                case eLINEventFilterType.ChangeScheduleTable:
                   mName = LFBStrings.CMD_ADD_CHANGE_SCHEDULE_TABLE_FILTER;
                    break;
                case eLINEventFilterType.DisturbanceEvent:
                    mName = LFBStrings.CMD_ADD_DISTURBANCE_EVENT_FILTER;
                    break;
            }
        }
        /// <summary>
        /// Notify Property Changed
        /// </summary>
        private void NotifyPropertyChanged()
        {
            // Passes an empty property name instead of naming the changed property.
            mModel.RaisePropertyChangedEvent(this, string.Empty);
        }

        /// <summary>
        /// Bind To Model
        /// </summary>
        /// <param name="m">Model</param>
        public void Bind2Model(FilterModel m)
        {
            // Needed after deserialization, which leaves the model unset; the filter is also added
            // to the model's event filters.
            mModel = m;
            m.AddEventFilter(this);
        }

        /// <summary>
        /// Deserialization Constructor
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming Context</param>
        private LINEventFilter(SerializationInfo info, StreamingContext context)
        {
            SerializationVersion version = (SerializationVersion)info.GetValue("SerializationVersion", typeof(SerializationVersion));

            // Any version with a non-negative patch number takes this branch.
            if (version.Patch >= 0)
            {
                mConfigEvent = (IConfiguredLINEvent)info.GetValue("ConfiguredLINFilterEvent", typeof(IConfiguredLINEvent));
                mEnabledEvFilter = (bool)info.GetValue("Enabled", typeof(bool));
                // GetObjectData stores the flag as an int, and it is cast back to the enum here.
                mEnabled = (ActivationFlag)info.GetValue("ActivationState", typeof(int));
                mLINFilterEventType = (eLINEventFilterType)mConfigEvent.FilterEventType;

                // The name is not restored here and stays null until UpdateData runs.
                mChannel = mConfigEvent.ChannelNumber;
                mEnabledAfterRestart = !mEnabledEvFilter;
            }

        }

        /// <summary>
        ///  Get the data object
        /// </summary>
        /// <param name="info">serialization information</param>
        /// <param name="context">streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ConfiguredLINFilterEvent", mConfigEvent);
            info.AddValue("Enabled", mEnabledEvFilter);
            info.AddValue("ActivationState", (int)mEnabled);
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Clone</returns>
        internal LINEventFilter Clone()
        {
            // Builds a new configured event of the same type and channel, so the clone does not
            // share an event with this filter.
            IConfiguredEvent configuredEvent = mModel.GetCANoeAppInterface().ConfiguredEventFactory.CreateLINConfiguredEvent((int)this.mLINFilterEventType, this.Channel);
            // The initializer goes through the Enabled setter, so the clone's flag is passed to
            // the model's EnableFilter and raises a change notification.
            return new LINEventFilter(configuredEvent as IConfiguredLINEvent, mModel) { Enabled = this.Enabled };
        }

        /// <summary>
        /// Image for LIN Event Types
        /// </summary>
        /// <param name="eventType">LIN Event Type</param>
        /// <returns>Image</returns>
        public static System.Drawing.Image GetIcon(eLINEventFilterType eventType)
        {
            // Four error types map to the error image and four status types map to the status
            // image; any other value falls back to the error image.
            switch (eventType)
            {
                case eLINEventFilterType.ReceiveError:
                    return LFBResources.LINErrorEvent;
                case eLINEventFilterType.SyncError:
                    return LFBResources.LINErrorEvent;
                case eLINEventFilterType.LongDominantSignal:
                    return LFBResources.LINErrorEvent;
                case eLINEventFilterType.SpikeEvent:
                    return LFBResources.LINErrorEvent;
                case eLINEventFilterType.WakeUpSignal:
                    return LFBResources.LINStatusEvent;
                case eLINEventFilterType.SleepCommand:
                    return LFBResources.LINStatusEvent;
                case eLINEventFilterType.ChangeScheduleTable:
                    return LFBResources.LINStatusEvent;
                case eLINEventFilterType.DisturbanceEvent:
                    return LFBResources.LINStatusEvent;
                default:
                    break;
            }
            return LFBResources.LINErrorEvent;
        }
    }
}
