using System;
using System.Windows.Forms;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Links the application interface to the filter model and the window control, and passes on
    /// measurement, database and configuration notifications as events.
    /// </summary>
    internal class FilterBlockComponent : IDisposable
    {
        public event EventHandler OnMeasurementInit;
        public event EventHandler OnMeasurementEnd;
        public event EventHandler OnDatabaseChanged;
        public event EventHandler OnConfigurationOpened;
        public event EventHandler OnConfigurationChanged;
        public event EventHandler ComponentActiveStateChanged;

        private UserControl mWindowControl;
        private bool mDisposed = false;

        private bool mIsFilterActive = false;
        private bool mMeasurementRunning = false;
        private ApplicationProxy mAppProxy;
        private FilterModel mFilterModel;
        private ComponentConfiguration mComponentConfiguration;

        /// <summary>
        /// Returne WindowControl
        /// </summary>
        internal UserControl Control
        {
            get { return mWindowControl; }
            private set { mWindowControl = value; }
        }

        /// <summary>
        /// Return/set CG active state
        /// </summary>
        public bool IsActive
        {
            get { return mIsFilterActive; }
            private set { mIsFilterActive = value; }
        }

        /// <summary>
        /// Returns CG state
        /// </summary>
        public bool MeasurementRunning
        {
            get { return mMeasurementRunning; }
            private set { mMeasurementRunning = value; }
        }

        /// <summary>
        /// App interface 
        /// </summary>
        public ApplicationProxy ApplicationInterface
        {
            get { return mAppProxy; }
            set { mAppProxy = value; }
        }

        /// <summary>
        /// Access method to Filter data model
        /// </summary>
        public FilterModel Model
        {
            get { return mFilterModel; }
            private set { mFilterModel = value;}
        }

        /// <summary>
        /// Access to config data that is stored in application interface
        /// </summary>
        internal ComponentConfiguration ComponentConfiguration
        {
            get
            {
                return this.mComponentConfiguration;
            }
        }

        /// <summary>
        /// Create component
        /// </summary>
        public FilterBlockComponent(ApplicationProxy appProxy)
        {
            // The configuration has to be linked to this component before FilterModel is created,
            // because the model's constructor subscribes to ComponentConfiguration.
            mComponentConfiguration = appProxy.ComponentConfiguration;
            mComponentConfiguration.SetComponent(this);
            this.ApplicationInterface = appProxy;
            this.Model = new FilterModel(this);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~FilterBlockComponent()
        {
            // The finalizer path only sets the disposed flag. The window and the filters are
            // released only through an explicit Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Dispose Method Implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected Dispose Method, that is called when we don't know who triggered it.
        /// 
        /// Important for deriviation!
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!mDisposed)
            {
                if (disposing)
                {
                    if (mWindowControl != null)
                        mWindowControl.Dispose();

                    // Every filter is destroyed directly, without first being disabled through the
                    // model.
                    foreach (IConfiguredLINFilter item in Model.Filters)
                    {
                        IConfiguredFilter filter = item as IConfiguredFilter;
                        filter.Destroy();
                    }
                    Model.Filters.Clear();
                }

                mDisposed = true;
            }
        }

        /// <summary>
        /// must be called by the application to inform the filterblock component
        /// that it is active, and has to monitor the measurement state
        /// </summary>
        internal void SetActiveComponent(bool state)
        {
            mIsFilterActive = state;
            // Also writes the active state into the stored configuration, so it is kept across
            // sessions.
            mComponentConfiguration.FilterEnabled = state;
            if (this.ComponentActiveStateChanged != null)
                this.ComponentActiveStateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// inform component that restart of measurement is imminent
        /// </summary>
        internal void MeasurementInit()
        {
            // MeasurementRunning is set before subscribers are called, so handlers already see the
            // running state.
            MeasurementRunning = true;
            if (OnMeasurementInit != null)
                OnMeasurementInit(this, new EventArgs());
        }

        /// <summary>
        /// Measurment start callback. Thread save, no acccess to AppInterface
        /// </summary>
        [ThreadSafe]
        internal void MeasurementStart()
        {

        }

        /// <summary>
        /// Measurment stopped callback. Thread save, no acccess to AppInterface
        /// </summary>
        [ThreadSafe]
        internal void MeasurementStop()
        {
        }
        /// <summary>
        /// inform component that measurement has stopped
        /// </summary>
        internal void MeasurementEnd()
        {
            MeasurementRunning = false;
            if (OnMeasurementEnd != null)
                OnMeasurementEnd(this, new EventArgs());
        }

        /// <summary>
        /// Database changed notification
        /// </summary>
        internal void DatabaseChanged()
        {
            if (OnDatabaseChanged != null)
                OnDatabaseChanged(this, new EventArgs());
        }

        /// <summary>
        /// inform component that new configuration has been opened
        /// </summary>
        internal void ConfigurationOpened()
        {
            if (OnConfigurationOpened != null)
                OnConfigurationOpened(this, new EventArgs());
        }

        internal void SetModified()
        {
            ApplicationInterface.Application.Configuration.SetModified();
        }

        internal int GetConfiguredChannels()
        {
            return ApplicationInterface.Application.Configuration.GetChannels(BusType.BusType_LIN);
        }

        internal void ConfigurationChanged()
        {
            if (OnConfigurationChanged != null)
            {
                OnConfigurationChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Show help page of this component
        /// </summary>
        internal void ShowHelpPage(uint helpId)
        {
            this.mAppProxy.Application.ShowHelp(helpId);
        }

        /// <summary>
        /// Create window control
        /// </summary>
        internal void CreateControl()
        {
            // Control stays null until this is called. FilterModel only raises its creation events
            // after that.
            Control = new MainControl(this);
            return;
        }
    }
}
