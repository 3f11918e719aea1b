using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Vector.CANalyzer;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Configuration of the LFB, serialized
    /// </summary>
    [Serializable]
    [Versionable(1, 0, 0)]
    internal class ComponentConfiguration : ISerializable
    {
        /// <summary>
        /// Eventhandler for change of the filter mode
        /// </summary>
        public delegate void FilterSettingsChanged(object sender, OperationMode mode);
        /// <summary>
        /// Event
        /// </summary>
        public event FilterSettingsChanged OnFilterSettingsChanged;
        /// <summary>
        /// flag if overview pane is visible
        /// </summary>
        private bool mShowOverviewPane;
        /// <summary>
        /// Filter operation mode
        /// </summary>
        private OperationMode mFilterMode;
        /// <summary>
        /// flag if the filter is enabled
        /// </summary>
        private bool mFilterEnabled;
        /// <summary>
        /// active control in taskset (not used)
        /// </summary>
        private int mVisibleTabIndex;
        /// <summary>
        /// each control has a special configuration
        /// </summary>
        private Dictionary<ControlType, IControlConfiguration> mControlConfigurationMap;
        /// <summary>
        /// reference to parent .. only needed to access application
        /// </summary>
        private FilterBlockComponent mFilterBlockComponent = null;

        #region public properties

        public bool OverviewVisible
        {
            get { return mShowOverviewPane; }
            set { mShowOverviewPane = value; SetConfigurationDirty(); }
        }

        /// <summary>
        /// Requires SetComponent to have been called, since the setter writes through to the hook.
        /// </summary>
        public OperationMode FilterMode
        {
            get { return mFilterMode; }
            set
            {
                mFilterMode = value;

                // unconfigured frames are blocked only in pass filter mode
                mFilterBlockComponent.ApplicationInterface.Hook.BlockUnconfigured = (mFilterMode == OperationMode.PassFilter);

                if (OnFilterSettingsChanged != null)
                {
                    OnFilterSettingsChanged(this, mFilterMode);
                }

                SetConfigurationDirty();
            }
        }

        /// <summary>
        /// Unlike the other setters this one does not mark the configuration modified.
        /// </summary>
        public bool FilterEnabled
        {
            get { return mFilterEnabled; }
            set
            {
                mFilterEnabled = value;
                mFilterBlockComponent.ApplicationInterface.Hook.BlockEnabled = value;
            }
        }

        public bool HookActivated
        {
            get { return mFilterBlockComponent.ApplicationInterface.Hook.Activated; }
            set { mFilterBlockComponent.ApplicationInterface.Hook.Activated = value; }
        }

        public int VisibleTab
        {
            get { return mVisibleTabIndex; }
            set { mVisibleTabIndex = value; }
        }
        #endregion //properties

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ComponentConfiguration()
        {
            // Defaults: pass filter mode, overview pane shown, filter enabled, one configuration
            // per control type.
            Initialize();
        }

        /// <summary>
        /// Initialize the config: add all controlConfigurations to a map
        /// </summary>
        private void Initialize()
        {
            mFilterMode = OperationMode.PassFilter;

            mShowOverviewPane = true;
            mFilterEnabled = true;

            // Each control type used by GetControlConfiguration must be added here, otherwise the
            // lookup throws KeyNotFoundException.
            mControlConfigurationMap = new Dictionary<ControlType, IControlConfiguration>();
            mControlConfigurationMap[ControlType.FrameControl] = new FrameControlConfiguration();
            mControlConfigurationMap[ControlType.ECUControl] = new ECUControlConfiguration();
            mControlConfigurationMap[ControlType.ServiceEventControl] = new EventControlConfiguration();
        }

        /// <summary>
        /// Set the owning component
        /// </summary>
        /// <param name="component"></param>
        internal void SetComponent(FilterBlockComponent component)
        {
            mFilterBlockComponent = component;
        } //SetComponent()

        /// <summary>
        /// Get the control configuration by Type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal IControlConfiguration GetControlConfiguration(ControlType type)
        {
            // Throws KeyNotFoundException for a control type not put in the map by Initialize.
            return mControlConfigurationMap[type];
        }
        #endregion //constructors

        #region serialization
        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ComponentConfiguration(SerializationInfo info, StreamingContext context)
        {
            // Defaults are set first so any value not read below keeps its default.
            Initialize();

            //no version control
            if (((Vector.CANalyzer.Serialization.SerializationVersion)info.GetValue("SerializationVersion", typeof(Vector.CANalyzer.Serialization.SerializationVersion))).Patch >= 0)
            {
                // version 0 or higher:
                // frame control, eventControl and ECUControl configuration
                mFilterMode = (OperationMode)info.GetValue("Mode", typeof(int));
                // Keys must match those written in GetObjectData; a renamed key makes the read
                // throw SerializationException.
                mShowOverviewPane = (bool)info.GetValue("OverviewPane", typeof(bool));
                mFilterEnabled = info.GetBoolean("FilterEnabled");
                IControlConfiguration fc = (IControlConfiguration)info.GetValue("FrameControl", typeof(IControlConfiguration));
                IControlConfiguration ec = (IControlConfiguration)info.GetValue("ECUControl", typeof(IControlConfiguration));
                IControlConfiguration sec = (IControlConfiguration)info.GetValue("ServiceEventControl", typeof(IControlConfiguration));

                //replace the instanced controlConfigurations with the ones from the config
                mControlConfigurationMap[ControlType.FrameControl] = fc;
                mControlConfigurationMap[ControlType.ECUControl] = ec;
                mControlConfigurationMap[ControlType.ServiceEventControl] = sec;
            }
        } //protected ComponentConfiguration(SerializationInfo info, StreamingContext context)

        /// <summary>
        /// Mark the configuration as modified
        /// </summary>
        internal void SetConfigurationDirty()
        {
            // Before SetComponent is called there is no application to notify, so the change is
            // only kept locally.
            if (mFilterBlockComponent != null)
            {
                mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
            }
        } //SetConfigurationDirty()

        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Mode is stored as int and cast back to OperationMode on load.
            info.AddValue("Mode", (int)mFilterMode);
            info.AddValue("OverviewPane", mShowOverviewPane);
            info.AddValue("FilterEnabled", mFilterEnabled);
            info.AddValue("FrameControl", mControlConfigurationMap[ControlType.FrameControl]);
            info.AddValue("ECUControl", mControlConfigurationMap[ControlType.ECUControl]);
            info.AddValue("ServiceEventControl", mControlConfigurationMap[ControlType.ServiceEventControl]);
        } //public void GetObjectData(SerializationInfo info, StreamingContext context)
        #endregion //serialization

        #region controlling
        /// <summary>
        /// Set the application to the configured state
        /// </summary>
        internal void Activate()
        {
            // Pushes the stored mode and enabled flag to the hook, because deserialization sets
            // the fields without going through the property setters.
            mFilterBlockComponent.ApplicationInterface.Hook.BlockUnconfigured = (mFilterMode == OperationMode.PassFilter);
            mFilterBlockComponent.ApplicationInterface.Hook.BlockEnabled = mFilterEnabled;
        } //Activate()
        #endregion //controlling
    } // internal class ComponentConfiguration : ISerializable
} //Namespace Vector.CANalyzer.LIN.FilterBlock
