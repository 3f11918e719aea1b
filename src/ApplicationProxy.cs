/*
 * Hosts the LIN filter block inside the analyzer application. The proxy creates a hook and a
 * FilterBlockComponent, then forwards host events to the component: database, configuration,
 * channel and option changes, commit requests and hook activation. It also forwards measurement
 * phases and serializes the block. Both constructors end in Initialize, which builds the hook and
 * component, applies the configuration, loads filters and then subscribes to host events.
 * Dispose(true) removes those subscriptions and disposes the component and the hook. GetObjectData
 * writes the configuration and the model's filters under keys that the protected constructor reads
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Vector.CANalyzer.Serialization;
using Vector.CANalyzer;
using Vector.SymbolSelection.Controls;
using Vector.CANalyzer.LIN.FilterBlock.Strings;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    [Serializable]
    [RequiredApplicationVersion(75)]
    [Versionable(1, 0, 0)]
    public class ApplicationProxy : IControlProvider, IDisposable, IRuntimeComponent, IMeasurementClient, Vector.CANalyzer.LIN.ILINFilterBlock, IMeasurementSetupBoxClient, ISerializable, ILINFilterBlock
    {
        #region internal members

        /// <summary>
        /// Set once by Dispose(bool); later calls find it true and do nothing.
        /// </summary>
        private bool mDisposed;
        private IApplication mApplication;
        private FilterBlockComponent mFilterBlockComponent;
        private ILINFilterBlockHook mHook;
        private ComponentConfiguration mConfiguration;
        /// <summary>
        /// Filled only by the deserializing constructor; the new-block constructor leaves it empty.
        /// GetObjectData writes the model's live filters, not this list.
        /// </summary>
        private List<IConfiguredFilter> mSerializedFilters;
        /// <summary>
        /// Static, so every instance shares it: each constructor and each OptionsChanged overwrites
        /// it with the latest application setting.
        /// </summary>
        internal static bool HexView = false;

        public IApplication Application
        {
            get { return mApplication; }
            private set { mApplication = value; }
        }

        public ILINFilterBlockHook Hook
        {
            get { return mHook; }
            private set { mHook = value; }
        }

        internal ComponentConfiguration ComponentConfiguration
        {
            get { return mConfiguration; }
        }

        internal List<IConfiguredFilter> SerializedFilters
        {
            get { return mSerializedFilters; }
        }
        #endregion internal members

        /// <summary>
        /// Raised when the host commits pending actions; see Configuration_CommitPendingActions.
        /// </summary>
        public event EventHandler PostEditor;
        ComponentConfiguration ILINFilterBlock.Configuration
        {
            get { return mConfiguration; }
        }

        /// <summary>
        /// Created by the host for a new block; the proxy owns its hook.
        /// </summary>
        public ApplicationProxy(IApplication application)
        {
            mApplication = application;
            // Takes the hex display setting from the host options at creation, overwriting the
            // value any other instance set.
            HexView = application.Options.HexadecimalNumberDisplay;
            mConfiguration = new ComponentConfiguration();
            mSerializedFilters = new List<IConfiguredFilter>();
            Initialize();
        }

        /// <summary>
        /// Restores the block from the keys written in GetObjectData.
        /// </summary>
        protected ApplicationProxy(SerializationInfo info, StreamingContext context)
        {
            mApplication = (IApplication)info.GetValue("Application", typeof(IApplication));
            HexView = info.GetBoolean("HexView");
            mConfiguration = (ComponentConfiguration)info.GetValue("Configuration", typeof(ComponentConfiguration));
            mSerializedFilters = new List<IConfiguredFilter>();
            // FiltersCount tells how many Filter_N entries follow; for a count of 2 the keys
            // Filter_0 and Filter_1 are read, in that order.
            int count = info.GetInt32("FiltersCount");
            for (int i = 0; i < count; i++)
            {
                mSerializedFilters.Add((IConfiguredFilter)info.GetValue("Filter_" + i, typeof(IConfiguredFilter)));
            }
            // The list is complete before Initialize runs, so it is already filled when
            // LoadSerializedFilters is called.
            Initialize();
        }

        /// <summary>
        /// The component has to exist before the configuration reaches the hook and the filters
        /// are bound to the model.
        /// </summary>
        private void Initialize()
        {
            mHook = new LINFilterBlockHook();
            mFilterBlockComponent = new FilterBlockComponent(this);
            // Pushes the block-unconfigured and enabled flags from the configuration to the hook
            // created just above.
            mConfiguration.Activate();
            mFilterBlockComponent.Model.LoadSerializedFilters();
            // Subscriptions come last, so no host event reaches the component before its filters
            // are loaded.
            InitializeEventHandlers();
        }

        /// <summary>
        /// Runs only when Dispose was never called; with false it only marks the object disposed
        /// and leaves the component and hook alone.
        /// </summary>
        ~ApplicationProxy()
        {
            Dispose(false);
        }

        private void InitializeEventHandlers()
        {
            Application.Database.DatabaseChanged += new Vector.CANalyzer.Database.DatabaseChangedEventHandler(Database_DatabaseChanged);
            Application.Configuration.ConfigurationOpened += new EventHandler(Configuration_ConfigurationOpened);
            Application.Configuration.ChannelConfigurationChanged += new EventHandler(Configuration_ChannelConfigurationChanged);
            Application.Options.OptionsChanged += new EventHandler(Options_OptionsChanged);
            Application.Configuration.CommitPendingActions += new EventHandler(Configuration_CommitPendingActions);
            Hook.ActivatedChanged += new EventHandler<IRuntimeHook.FunctionBlockActivatedChangedEventArgs>(Hook_ActivatedChanged);
        }

        private void UninitializeEventHandlers()
        {
            // New delegate instances still remove the earlier handlers, because delegates compare
            // equal by target and method.
            Application.Database.DatabaseChanged -= new Vector.CANalyzer.Database.DatabaseChangedEventHandler(Database_DatabaseChanged);
            Application.Configuration.ConfigurationOpened -= new EventHandler(Configuration_ConfigurationOpened);
            Application.Configuration.ChannelConfigurationChanged -= new EventHandler(Configuration_ChannelConfigurationChanged);
            Application.Options.OptionsChanged -= new EventHandler(Options_OptionsChanged);
            Application.Configuration.CommitPendingActions -= new EventHandler(Configuration_CommitPendingActions);
            Hook.ActivatedChanged -= new EventHandler<IRuntimeHook.FunctionBlockActivatedChangedEventArgs>(Hook_ActivatedChanged);
        }

        private void Configuration_CommitPendingActions(object sender, System.EventArgs e)
        {
            // Does nothing when no handler is attached.
            PostEditor?.Invoke(this, EventArgs.Empty);
        }

        private void Database_DatabaseChanged()
        {
            mFilterBlockComponent.DatabaseChanged();
        }

        private void Configuration_ConfigurationOpened(object sender, EventArgs e)
        {
            mFilterBlockComponent.ConfigurationOpened();
        }

        private void Configuration_ChannelConfigurationChanged(object sender, EventArgs e)
        {
            mFilterBlockComponent.ConfigurationChanged();
        }

        private void Options_OptionsChanged(object sender, System.EventArgs e)
        {
            // Refreshes the shared hex flag before the component is told of the change, so it sees
            // the new value.
            HexView = Application.Options.HexadecimalNumberDisplay;
            mFilterBlockComponent.ConfigurationChanged();
        }

        private void Hook_ActivatedChanged(object sender, IRuntimeHook.FunctionBlockActivatedChangedEventArgs e)
        {
            // Passes the hook's new activation state straight to the component.
            mFilterBlockComponent.SetActiveComponent(e.Activated);
        }

        #region IControlProvider Interface
        public Control Control 
        {
            get
            { 
                // The control is created lazily on first access and reused afterwards.
                if (mFilterBlockComponent.Control == null)
                {
                    mFilterBlockComponent.CreateControl();
                }
                return mFilterBlockComponent.Control;
            }
        }
        #endregion

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
			// Cleanup is done, so the finalizer is not needed.
			GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (mDisposed == false)
            {
                // Event subscriptions, component and hook are released only on an explicit
                // Dispose, never from the finalizer.
                if (disposing)
                {
                    UninitializeEventHandlers();
                    mFilterBlockComponent.Dispose();
                    Hook.Dispose();
                }

                mDisposed = true;
            }
        }
        #endregion

        #region ISerializable members

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Application", mApplication);
            info.AddValue("HexView", HexView);
            
            info.AddValue("Configuration", mConfiguration);

            // Writes the model's current filter count followed by one Filter_N entry per filter,
            // numbered from 0, matching what the protected constructor reads.
            info.AddValue("FiltersCount", mFilterBlockComponent.Model.Filters.Count);
            int i = 0;
            foreach (IConfiguredFilter filter in mFilterBlockComponent.Model.Filters)
            {
                info.AddValue("Filter_" + i, filter);
                i++;
            }
        }

        #endregion ISerializable members

        #region IRuntimeComponent
        public IRuntimeHook RuntimeHook
        {
            get { return Hook; }
        }

        /// <summary>
        /// The setter ignores its value; activation reaches the component through the hook's
        /// ActivatedChanged event instead.
        /// </summary>
        public bool Activate { set { } }
        #endregion
        
        #region IMeasurementClient member

        public void InitMeasurement()
        {
            mFilterBlockComponent.MeasurementInit();
        }

        [ThreadSafeAttribute]
        public void StartMeasurement()
        {
            mFilterBlockComponent.MeasurementStart();
        }

        [ThreadSafeAttribute]
        public void StopMeasurement()
        {
            mFilterBlockComponent.MeasurementStop();
        }

        public void EndMeasurement()
        {
            mFilterBlockComponent.MeasurementEnd();
        }

        #endregion IMeasurementClient member

        #region IMeasurementSetupBoxClient member

        public bool HelpRequested()
        {
            mFilterBlockComponent.ShowHelpPage(Utils.MAIN_LFB_HELP_ID);
            // Always reports the help request as handled.
            return true;
        }

        public bool IsActivateAllowedWhileRunning
        {
            get { return true; }
        }

        #endregion IMeasurementSetupBoxClient member

        #region IRuntimeComponent member

        public string ShortName
        {
            // Fixed short name of the block.
            get { return "LFB"; }
        }

        #endregion IRuntimeComponent member

    }

   
}
