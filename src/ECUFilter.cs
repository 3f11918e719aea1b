using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Vector.COMdbLib;
using Vector.CANalyzer;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.BasicTypes;
using Vector.CANalyzer.Database;
using Vector.CANalyzer.DatabaseUtils;
using System.Windows.Forms;
using Vector.CANalyzer.Serialization;
using System.Runtime.Serialization;
using System.Collections;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Filter configuration as a node filter (each lin frame from the corresponding lin db file
    /// will be represented as a single message filter).
    /// </summary>
    [Serializable()]
    [Versionable(1, 0, 0)]
    class ECUFilter : IConfiguredECUFilter, IConfiguredLINFilter, IConfiguredFilter, ISerializable
    {
        /*-----members--------------*/
        //if the direction is changed, we must filter the current settings from this variable
        private VDirection mLastTRXDirection = new VDirection(DirectionType.Uknown);


        //this variable is true if the filter was disabled before the last save, and the enabling must be
        // done AFTER the deserialization was finished
        private bool mEnabledAfterRestart = true; //for proper enabling

        //----------Fileter properties-----------

        // The status of the filter-> passed or no.
        private bool mEnabled;

        //The name of the filter, our case:the name of the ECU
        private string mName;

        //INCAnalyzer.Direction value propagated to IConfiguredPort
        private VDirection mCANoeDir = new VDirection(DirectionType.Uknown);

        //The channel nr.
        private uint mChannel;

        //The network name
        private string mAliasDBName;

        //Database name
        private string mDBName;

        //DB file path
        private String mDataBaseFile;

        //mark the filter invalid if database connection problem occurs
        private bool mDBConnectionExists;

        /* filters updated manually per each callback */
        /* frame length will be extracted from the database and assigned automatically when
           calling to "CreateFrameFilter" function*/

        private bool mValidFrame;

        private bool mNoResponse;

        private bool mCsError;

        /* end */

        //Contains the direction of the filter configured
        private string mDirection = new VDirection(DirectionType.Uknown).Text;

        //The model
        private FilterModel mModel;

        private string mNodeAddress;

        //maintain transmitted frames
        private List<IConfiguredLINFrame> mConfiguredTxFramesList = new List<IConfiguredLINFrame>();

        //maintain received frames
        private List<IConfiguredLINFrame> mConfiguredRxFramesList = new List<IConfiguredLINFrame>();

        private List<IConfiguredLINFrame> mOveriddenFrameFilters = new List<IConfiguredLINFrame>();

        private bool mIllegalResponse;

        private List<IFilterProperty> mFilterProperties;
        /*-----end members--------------*/


        // Initializes a new instance of the FilterECU class
        public ECUFilter(string ecuName, string dbAliasName, string linNetworkName, FilterModel model)
        {
            // The model must be set before Register and the database calls below, which all go
            // through mModel.
            mModel = model;
            Register();
            mCANoeDir = new VDirection(DirectionType.Uknown);
            mLastTRXDirection = new VDirection(DirectionType.Uknown);
            mDirection = new VDirection(DirectionType.Uknown).Text;

            DBLibManager dbLibMng = new DBLibManager(mModel.GetCANoeAppInterface().Database);
            IList<IDatabaseFile> dbFiles = mModel.GetCANoeAppInterface().Database.GetDatabaseFiles();
            foreach (IDatabaseFile df in dbFiles)
            {
                if (df.Name == dbAliasName)
                {
                    this.mDataBaseFile = df.Path;
                }
            }

            // Without a matching database file the filter stays disconnected and the constructor
            // returns before the name, channel and frame lists are set, so Enabled stays false.
            if (String.IsNullOrEmpty(this.mDataBaseFile))
            {  // no file has that name. Sure it was selected in the ECU button, but if not, execute this and return
                this.DBConnectionExists = false;
                dbLibMng.Dispose();
                return;
            }

            try
            {
                IDBNetwork linDatabase = dbLibMng.GetNetwork(dbAliasName);
                
                if (null == linDatabase)
                {
                    this.DBConnectionExists = false;
                    dbLibMng.Dispose();
                    return;
                }

                this.DBConnectionExists = true;
                INode linEcu = linDatabase.Nodes.GetNodeByName(ecuName);
                // A wildcard mapping gives no concrete channel, so the LIN channels 1..count are
                // searched for the given network name.
                mChannel = dbLibMng.GetAppChannelMapping(linDatabase).ConvertToAppChannel().ChannelNumber;
                if (ApplicationChannel.CHANNEL_WILDCARD == mChannel)
                { // channel is wildcard therefore try to get channel by lin network name and store it
                    uint count = (uint)mModel.GetCANoeAppInterface().Configuration.GetChannels(BusType.LIN);
                    for (uint index = 1; index <= count; ++index)
                    {
                        ApplicationChannel appChannel = new ApplicationChannel(index, BusType.LIN);

                        // If no channel has that network name, mChannel keeps the wildcard value.
                        if (mModel.GetCANoeAppInterface().Configuration.GetNetworkName(appChannel).Equals(linNetworkName, StringComparison.InvariantCulture))
                        {
                            mChannel = index;
                            break;
                        }
                    }
                }

                this.Name = ecuName;

                // DBName comes from the network on the resolved channel, which can differ from the
                // alias passed in; a wildcard channel that no network name resolved leaves it to
                // UpdateData.
                this.DBName = dbLibMng.GetLINNetworkForChannel((ushort)this.mChannel)?.Name;
                this.AliasDBName = dbAliasName;

                dbLibMng.Dispose();

                // The frame lists must be filled before Enable, which registers one event per
                // frame.
                UpdateDefaultTxRxFrameFilterLists(linEcu);

                //Enable the filter
                this.Enable();

            }
            catch (Exception e)
            {
                // The error is shown to the user and then rethrown, so the caller still sees the
                // failure.
                MessageBox.Show(e.ToString());
                dbLibMng.Dispose();
                throw;
            }
            // UpdateData also runs the override pass, so frames already overridden in the model
            // are excluded right away.
            this.UpdateData();
        }
        /* end constructor */
        /* Properties */

        /// <summary>
        /// called when enable button for ECU filter status is checked/unchecked
        /// or when importing a CFG that enables/disables this filter
        /// </summary>
        public bool Enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;

                // Without a database connection the change is ignored, so the filter keeps its
                // previous state.
                if (this.mDBConnectionExists)
                {
                    // The model is told before mEnabled changes, so the model sees the old value
                    // during the call.
                    mModel.EnableFilter(this, value);
                    mEnabled = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        // Filter Name
        public String Name
        {
            get { return mName; }
            private set { mName = value; }
        }

        /// <summary>
        /// called when value is changed in CANoe stop/start configuration dialog,
        /// ignored by CI filters (i.e. CsError, ValidFrame), uses INCAnalyzer.PortInterface
        /// values.
        /// </summary>
        public String CANoeDirection
        {
            get { return mCANoeDir.Text; }
            set
            {
                if (this.mDBConnectionExists)
                {
                    if (!mCANoeDir.Text.Equals(value, StringComparison.InvariantCulture))
                    {
                        mCANoeDir.Text = value;
                        this.NotifyPropertyChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Determines the Channel number in the Filter
        /// </summary>
        public uint Channel
        {
            get { return mChannel; }
            set
            {
                if (value != this.mChannel)
                {
                    // Disable clears mEnabled, so the old value is kept to restore it for the new
                    // channel.
                    bool enabled = this.mEnabled;

                    // invalidate last channel ECU's filter
                    this.Disable();
                    // Destroy disposes the frames, clears all lists and unregisters the override
                    // handler; ResetECUFilterConfiguration registers it again.
                    this.Destroy();

                    this.mChannel = value;

                    DBLibManager dbLibMng = new DBLibManager(mModel.GetCANoeAppInterface().Database);
                    try
                    {
                        ILINBus linDeclaredInDatabaseByCAN = dbLibMng.GetLINNetworkForChannel((ushort)mChannel);
                        // No LIN network on the new channel leaves the filter with empty lists and
                        // disabled in the model.
                        if (null == linDeclaredInDatabaseByCAN)
                        {
                            this.mDBConnectionExists = false;
                            dbLibMng.Dispose();
                            this.NotifyPropertyChanged("Channel");
                            mModel.EnableFilter(this, false); // always disable filter since there is no corresponding database
                            return;
                        }

                        INode linEcu = linDeclaredInDatabaseByCAN.Database.DBNetwork.Nodes.GetNodeByName(mName);
                        
                        // if previous filter was enabled, mark it enabled, so ResetECUFilterConfiguration will work fine
                        if (enabled) mEnabled = true;
                        
                        // validate / update new ECU filter
                        if (null != linEcu)
                        {
                            this.ResetECUFilterConfiguration(linEcu);
                        }
                        else
                        {
                            this.mDBConnectionExists = false;
                            mModel.EnableFilter(this, false); // always disable filter since there is no corresponding database
                        }
                        dbLibMng.Dispose();

                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                        dbLibMng.Dispose();
                        throw;
                    }

                    this.NotifyPropertyChanged("Channel");
               }
            }
        }

        /// <summary>
        /// Determines the Name of the selected Database that connects to the ECU
        /// </summary>
        public String AliasDBName
        {
            get { return mAliasDBName; }
            set
            {
                mAliasDBName = value;
            }
        }


        /// <summary>
        /// Determines the Database name selected
        /// </summary>
        public String DBName
        {
            get
            {
                return mDBName;
            }
            set
            {
                mDBName = value;
            }
        }


        /// <summary>
        /// Mark if the corresponding database network exists
        /// </summary>
        public bool DBConnectionExists
        {
            get { return mDBConnectionExists; }
            set { mDBConnectionExists = value; }
        }

        public bool ValidFrame
        {
            get { return mValidFrame; }
            set
            {
                if (value != mValidFrame)
                {
                    mValidFrame = value;
                    // The flag is pushed to every Tx and Rx frame, so all frames of the node share
                    // one setting.
                    foreach (IConfiguredLINFrame cln in mConfiguredTxFramesList)
                    { cln.ValidFrame = value; }
                    foreach (IConfiguredLINFrame cln in mConfiguredRxFramesList)
                    { cln.ValidFrame = value; }
                    this.NotifyPropertyChanged();
                }
            }
        }

        public bool NoResponse
        {
            get { return mNoResponse; }
            set
            {
                if (value != mNoResponse)
                {
                    mNoResponse = value;
                    foreach (IConfiguredLINFrame cln in mConfiguredTxFramesList)
                    { cln.NoResponse = value; }
                    foreach (IConfiguredLINFrame cln in mConfiguredRxFramesList)
                    { cln.NoResponse = value; }
                    this.NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Checksum Error
        /// </summary>
        public bool CsError
        {
            get { return mCsError; }
            set
            {
                if (value != mCsError)
                {
                    mCsError = value;
                    foreach (IConfiguredLINFrame cln in mConfiguredTxFramesList)
                    { cln.CSError = value; }
                    foreach (IConfiguredLINFrame cln in mConfiguredRxFramesList)
                    { cln.CSError = value; }
                    this.NotifyPropertyChanged();
                }
            }
        }


        public bool IllegalResponse
        {
            get { return mIllegalResponse; }
            set
            {
                if (value != mIllegalResponse)
                {
                    mIllegalResponse = value;
                    foreach (IConfiguredLINFrame cln in mConfiguredTxFramesList)
                    { cln.IllegalResponse = value; }
                    foreach (IConfiguredLINFrame cln in mConfiguredRxFramesList)
                    { cln.IllegalResponse = value; }
                    this.NotifyPropertyChanged();
                }
            }
        }
        /// <summary>
        /// sets the direction of the ECU Filter "Tx, Rx, Pass, Block"
        /// </summary>
        public String Direction
        {
            get
            {
                return mDirection;
            }
            set
            {
                // The order matters: SetFilterDirection compares against mLastTRXDirection, so it
                // must run before mLastTRXDirection is set to the new direction.
                if (value != mDirection)
                {
                    mDirection = value;
                    SetFilterDirection();

                    mLastTRXDirection = new VDirection(this.Direction);

                    this.NotifyPropertyChanged();

                }
            }
        }
        /// <summary>
        /// wrapper for setting filter direction according to the CSV file direction
        /// </summary>
        private void SetFilterDirection()
        {
            // While disabled no events are registered, so changing the direction only stores the
            // new value; Enable later adds events for it.
            if (!this.Enabled)
            {
                return;
            }

            VDirection filterDirectionObj = new VDirection(this.Direction);

            // Moving to Tx removes the Rx events; the Tx events are added back only when the
            // previous direction was Rx, because only then were they removed. Overridden frames
            // are left to their frame filters both ways.
            if (filterDirectionObj.DirectionType == DirectionType.Tx)
            {
                foreach (IConfiguredEvent e in mConfiguredRxFramesList)
                {
                    if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                }
                // mLastTRXDirection still holds the previous direction here; the Direction setter
                // updates it only after this method returns.
                if (mLastTRXDirection.DirectionType == DirectionType.Rx)
                {
                    foreach (IConfiguredEvent e in mConfiguredTxFramesList)
                    {
                        if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                        {
                            mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        }
                    }
                }
            }
            // Moving to Rx removes the Tx events and restores the Rx events only when coming from
            // Tx, which had removed them.
            if (filterDirectionObj.DirectionType == DirectionType.Rx)
            {
                foreach (IConfiguredEvent e in mConfiguredTxFramesList)
                {
                    if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                }
                if (mLastTRXDirection.DirectionType == DirectionType.Tx)
                {
                    foreach (IConfiguredEvent e in mConfiguredRxFramesList)
                    {
                        if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                        {
                            mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        }
                    }
                }
            }

            // Back to Uknown both lists must be registered, so only the list that the previous
            // direction had removed is added again.
            if (filterDirectionObj.DirectionType == DirectionType.Uknown && mLastTRXDirection.DirectionType == DirectionType.Tx)
            {
                foreach (IConfiguredEvent e in mConfiguredRxFramesList)
                {
                    if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                    }
                }
            }
            if (filterDirectionObj.DirectionType == DirectionType.Uknown && mLastTRXDirection.DirectionType == DirectionType.Rx)
            {
                foreach (IConfiguredEvent e in mConfiguredTxFramesList)
                {
                    if (!IsInList(mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                    }
                }
            }
        }

        /// <summary>
        /// list of configured frames per each ECU sending
        /// </summary>
        public List<IConfiguredLINFrame> ConfiguredTxFramesList
        {
            get { return mConfiguredTxFramesList; }
            private set { mConfiguredTxFramesList = value; }
        }
        /// <summary>
        /// list of configured frames per each ECU reception
        /// </summary>
        public List<IConfiguredLINFrame> ConfiguredRxFramesList
        {
            get { return mConfiguredRxFramesList; }
            private set { mConfiguredRxFramesList = value; }
        }
        void mModel_OnFrameFilterOverrideUpdate(object sender, List<IConfiguredLINFrame> data)
        {
            this.SetOveriddenFrameFilters(data);
        }
        /// <summary>
        /// Takes the model's current override list and registers or releases events so that
        /// overridden frames are kept out of this filter's normal handling; does nothing while
        /// disabled.
        /// </summary>
        internal void SetOveriddenFrameFilters(List<IConfiguredLINFrame> toOverride)
        {
            if (!this.Enabled)
            {
                return;
            }
            VDirection filterDirectionObj = new VDirection(this.Direction);
            List<IConfiguredLINFrame> filtersToRelease = new List<IConfiguredLINFrame>();

            // pass to release all of the filters that are not intended
            // for overriding anymore
            foreach (IConfiguredLINFrame e in mOveriddenFrameFilters)
            {
                // A frame stays overridden only if it is still in the new list; an empty list
                // releases every previously overridden frame.
                if (0 == toOverride.Count || !IsInList(toOverride, e))
                {
                    filtersToRelease.Add(e);
                }
            }

            if (filterDirectionObj.DirectionType == DirectionType.Tx)
            {
                foreach (IConfiguredLINFrame e in mConfiguredTxFramesList)
                {
                    // A frame that is newly overridden loses its event; one already overridden is
                    // skipped, so the event is not removed twice.
                    if (IsInList(toOverride, e) && !IsInList(mOveriddenFrameFilters, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                    else if (IsInList(filtersToRelease, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        mOveriddenFrameFilters.Remove(e);
                    }

                }
            }
            if (filterDirectionObj.DirectionType == DirectionType.Rx)
            {
                foreach (IConfiguredLINFrame e in mConfiguredRxFramesList)
                {
                    if (IsInList(toOverride, e) && !IsInList(mOveriddenFrameFilters, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                    else if (IsInList(filtersToRelease, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        mOveriddenFrameFilters.Remove(e);
                    }
                }
            }
            // With Uknown both Tx and Rx frames are registered, so both lists are checked.
            if (filterDirectionObj.DirectionType == DirectionType.Uknown)
            {
                foreach (IConfiguredLINFrame e in mConfiguredTxFramesList)
                {
                    if (IsInList(toOverride, e) && !IsInList(mOveriddenFrameFilters, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                    else if (IsInList(filtersToRelease, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        mOveriddenFrameFilters.Remove(e);
                    }
                }
                foreach (IConfiguredLINFrame e in mConfiguredRxFramesList)
                {
                    if (IsInList(toOverride, e) && !IsInList(mOveriddenFrameFilters, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                    else if (IsInList(filtersToRelease, e))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                        mOveriddenFrameFilters.Remove(e);
                    }
                }
            }
            // The overridden list is extended only after the events were removed above, so the
            // "not yet overridden" check there still sees the old state.
            foreach (IConfiguredLINFrame e in mConfiguredRxFramesList)
            {
                this.UpdateOveriddenFrames(toOverride, e);
            }

            foreach (IConfiguredLINFrame e in mConfiguredTxFramesList)
            {
                this.UpdateOveriddenFrames(toOverride, e);
            }
        }
        private void UpdateOveriddenFrames(List<IConfiguredLINFrame> toOverride, IConfiguredLINFrame lf)
        {
            if (IsInList(toOverride, lf) && !ECUFilter.IsInList(mOveriddenFrameFilters, lf))
            {
                mOveriddenFrameFilters.Add(lf);
            }
        }

        /// <summary>
        /// Frames are compared by channel and frame ID, not by reference, so override entries
        /// created elsewhere still match this filter's frames.
        /// </summary>
        private static bool IsInList(List<IConfiguredLINFrame> list, IConfiguredLINFrame elem)
        {
            foreach (IConfiguredLINFrame lf in list)
            {
                // A null elem, e.g. from an "as" cast that failed, would throw here.
                if (lf.ChannelNumber == elem.ChannelNumber && lf.LINFrameID == elem.LINFrameID)
                {
                    return true;
                }
            }
            return false;
        }

        //Updates the list of frame filters
        private void UpdateDefaultTxRxFrameFilterLists( INode linEcu)
        {
            // Tx
            foreach (IFrameOrPDU fr in linEcu.TxFrameOrPDUs)
            {
                // since this filter was never set, add it as a new one
                IConfiguredLINFrame lf = mModel.CreateNodeFrameFilter(fr.ID, this.mChannel);

                // Only the Tx frame with ID 61 and the Rx frame with ID 60 get the node's NAD,
                // supplier and function data copied in.
                if (61 == lf.LINFrameID)
                {
                    CopySlaveNodeConfiguration(linEcu, lf);
                }

                mConfiguredTxFramesList.Add(lf);
            }

            // Rx
            foreach (IFrameOrPDU fr in linEcu.RxFrameOrPDUs)
            {
                // since this filter was never set, add it as a new one
                IConfiguredLINFrame lf = mModel.CreateNodeFrameFilter(fr.ID, this.mChannel);

                if (60 == lf.LINFrameID)
                {
                    CopySlaveNodeConfiguration(linEcu, lf);
                }

                mConfiguredRxFramesList.Add(lf);
            }
        }

        /// <summary>
        /// Copies the slave node's initial and configured NAD, supplier ID and function ID into the
        /// frame filter; does nothing for a null argument or a node that is not a slave.
        /// </summary>
        private static void CopySlaveNodeConfiguration(INode linEcu, IConfiguredLINFrame configuredLinFrame)
        {
            if (null == linEcu || null == configuredLinFrame)
            {
                return;
            }

            ILINSlaveNode mySlaveNodeDbEntry = linEcu as ILINSlaveNode;
            if (null == mySlaveNodeDbEntry)
            {
                return;
            }

            UInt32 initialNAD = 0;
            UInt32 configuredNAD = 0;

            //resetting values of SNPD (should be 0 if not configured)
            configuredLinFrame.ConsiderInitalNAD = false;
            configuredLinFrame.ConsiderConfiguredNAD = false;

            IOptionalPropertyResult result = mySlaveNodeDbEntry.GetInitialNAD(ref initialNAD);
            if (result.PropertyOK)
            {
                configuredLinFrame.ConsiderInitalNAD = true;
                // The NAD is narrowed to a byte; only the low 8 bits are kept, e.g. 0x1A5 becomes
                // 0xA5.
                configuredLinFrame.InitialNAD = (byte)initialNAD;
            }
            result = mySlaveNodeDbEntry.GetConfiguredNAD(ref configuredNAD);
            if (result.PropertyOK)
            {
                configuredLinFrame.ConsiderConfiguredNAD = true;
                configuredLinFrame.ConfiguredNAD = (byte)configuredNAD;
            }

            UInt32 supplierId = 0;
            result = mySlaveNodeDbEntry.GetSupplierID(ref supplierId);
            if (result.PropertyOK)
            {
                configuredLinFrame.SupplierID = supplierId;
            }

            UInt32 functionID = 0;
            result = mySlaveNodeDbEntry.GetFunctionID(ref functionID);
            if (result.PropertyOK)
            {
                configuredLinFrame.FunctionID = functionID;
            }
        }


        /// <summary>
        /// ECU data changed. Can be changed from within the data changed button.
        /// </summary>
        public void NotifyPropertyChanged()
        {
            mModel.RaisePropertyChangedEvent(this, String.Empty);
        }
        /// <summary>
        /// Event that is generated by the View and sent as a handler in the controller
        /// Sends a String Property(ClassType) object e as a parameter.
        /// </summary>
        /// <param name="e"></param>
        public void NotifyPropertyChanged(String property)
        {
            mModel.RaisePropertyChangedEvent(this, property);

        }

        //Clones the IConfiguredECUFilter
        public IConfiguredECUFilter Clone()
        {
            if (this.DBConnectionExists)
            {
                // An empty network name is passed, so a wildcard channel cannot be resolved by
                // name; setting Channel afterwards rebuilds the frames for this filter's channel.
                ECUFilter clone = new ECUFilter(this.Name, this.AliasDBName, "", this.mModel);
                clone.Channel = this.Channel;

                List<IFilterProperty> cloneProperties = clone.GetProperties();
                List<IFilterProperty> ownProperties = this.GetProperties();

                // Properties are matched by name, so each one is copied only if the clone has a
                // property with the same name.
                foreach (IFilterProperty cloneProperty in cloneProperties)
                {
                    foreach (IFilterProperty ownProperty in ownProperties)
                    {
                        if (cloneProperty.Name == ownProperty.Name)
                        {
                            cloneProperty.Value = ownProperty.Value;

                        }
                    }
                }

                // Enabled is set before Direction so that the direction change registers the right
                // events on an enabled clone.
                clone.Enabled = this.Enabled;
                clone.Direction = this.Direction;
                clone.IllegalResponse = this.IllegalResponse;
                clone.NoResponse = this.NoResponse;
                clone.CsError = this.CsError;
                clone.ValidFrame = this.ValidFrame;
                clone.UpdateData();
                clone.SetOveriddenFrameFilters(mModel.ActiveFrameFilters);
                return clone;
            }
            // Filters without a database connection cannot be cloned and yield null.
            return null;
        }
        /*--------------------------------- methods-------------------------*/
        public void Register()
        {
            if (null != mModel)
            {
                // Each call adds another handler; Destroy removes it, so calls must be paired with
                // Destroy to avoid handling each override update twice.
                mModel.OnFrameFilterOverrideUpdate += mModel_OnFrameFilterOverrideUpdate;
            }
        }

        /// <summary>
        /// update ECU association to network, according to given channel and such
        /// </summary>
        public void UpdateData()
        {
            DBLibManager dbLibMng = new DBLibManager(mModel.GetCANoeAppInterface().Database);
            try
            {
                // Stays false unless a master or slave node is found below.
                DBConnectionExists = false;   // unless proven otherwise
                INode linEcu = null;
                IDBNetwork linNet = null;   // to get network name on every bus - which is the alias name basically
                if (null != dbLibMng)
                {
                    linNet = dbLibMng.GetNetwork(mAliasDBName);
                    ILINBus linCAN = dbLibMng.GetLINNetworkForChannel((ushort)mChannel);
                    // When either lookup fails, the LIN buses are searched for one loaded from the
                    // same database file, and the alias name is taken from it.
                    if ((null != linNet) && (null != linCAN))   // network is defined and no mismatch between CANdb and CAPL db
                    {
                        // The node is read from the network on the filter's channel, so a channel
                        // without that node leaves the filter disconnected.
                        linEcu = linCAN.Database.DBNetwork.Nodes.GetNodeByName(mName);
                    }
                    else  // this is where we get over a mismatch between CAN db and CAPL - i.e. the application channel defined is none - so we loop over all LIN buses to find one matching the file name
                    {   // in this case the network we read matches always the network in the file but not necessarily also the network on the configured channel - this can be fixed later on in the serialization order but in this current context we don't know what channel was loaded later on (@compiletime)
                        IList<ILINBus> allLINBuses = dbLibMng.GetAllLINBuses();
                        foreach (ILINBus linBus in allLINBuses)
                        {
                            if (linBus.Database.DatabaseFile.Equals(mDataBaseFile) && linEcu == null)
                            {
                                linNet = linBus.Database.DBNetwork;
                                linEcu = linNet.Nodes.GetNodeByName(mName);
                                mAliasDBName = dbLibMng.GetNetworkName(linNet); // load the network name again
                                break;
                            }
                        }
                    }

                }


                // With no node found the filter stays disconnected and the override pass is
                // skipped.
                if (null == linEcu)
                {
                    dbLibMng.Dispose();
                    return;
                }

                // so we do exist
                ILINMasterNode linMaster = linEcu as ILINMasterNode;
                // A master node counts only when its name matches exactly, case included.
                if ((null != linMaster) && mName.Equals(linMaster.Name, StringComparison.Ordinal))
                {
                    // we're using the database of a master node, so it may be an ECU with the same name,
                    // but it is not its own node in another database, so it is master node
                    mNodeAddress = "Master";
                    DBConnectionExists = true;
                    this.DBName = linMaster.LINBus.Name;
                    this.mDataBaseFile = linMaster.LINBus.Database.DatabaseFile;

                    this.VerifyECUFilterConfiguration(linMaster.LINBus);
                }
                else
                {
                    UInt32 configuredNAD = 0;
                    ILINSlaveNode linSlave = linEcu as ILINSlaveNode;
                    if (null != linSlave)
                    {
                        DBConnectionExists = true;
                        this.DBName = linSlave.LINBus.Name;
                        this.mDataBaseFile = linSlave.LINBus.Database.DatabaseFile;

                        IOptionalPropertyResult configuredNADResult = linSlave.GetConfiguredNAD(ref configuredNAD);
                        if (configuredNADResult.PropertyOK)
                        {
                            // Slave node
                            if (ApplicationProxy.HexView)
                            {
                                mNodeAddress = "0x" + linSlave.ConfiguredNAD.ToString("X");
                            }
                            else
                            {
                                mNodeAddress = linSlave.ConfiguredNAD.ToString();
                            }
                            mNodeAddress += " (Slave)";

                            this.VerifyECUFilterConfiguration(linSlave.LINBus);
                        }
                        else // Node address really does not matter in eithe case, both master and slave nodes
                            // might not be +CFGD
                        {
                            // A slave with no configured NAD still connects; only its displayed
                            // address is a dash.
                            mNodeAddress = "- (Slave)";

                            this.VerifyECUFilterConfiguration(linSlave.LINBus);
                        }
                    }
                }
                dbLibMng.Dispose();
                // Runs only when a node was found, after the frame lists were checked against the
                // database.
                this.SetOveriddenFrameFilters(this.mModel.ActiveFrameFilters);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                dbLibMng.Dispose();
                throw;
            }
        }
        /// <summary>
        /// Rebuilds the frame lists when the node's Tx or Rx frame count or any frame ID no longer
        /// matches the database; skipped while disabled.
        /// </summary>
        private void VerifyECUFilterConfiguration(ILINBus bus)
        {
            if (!Enabled)
            {
                return;
            }
            // Assumes the node exists on this bus; a null node would throw when its frames are
            // enumerated.
            INode linEcu = bus.Database.DBNetwork.Nodes.GetNodeByName(mName);
            uint txFrameCount = 0;
            foreach (IFrameOrPDU fr in linEcu.TxFrameOrPDUs)
            {
                txFrameCount++;
            }
            uint rxFrameCount = 0;

            foreach (IFrameOrPDU fr in linEcu.RxFrameOrPDUs)
            {
                rxFrameCount++;
            }

            // check frame count
            if (txFrameCount != mConfiguredTxFramesList.Count ||
                rxFrameCount != mConfiguredRxFramesList.Count)
            {
                this.ResetECUFilterConfiguration(linEcu);
                return;
            }

            // now check that the configured frames identification
            // in the frame rx/tx lists are identical to NDB

            // ids of tx frames
            foreach (IConfiguredLINFrame lf in mConfiguredTxFramesList)
            {
                bool exists = false;
                foreach (IFrameOrPDU fr in linEcu.TxFrameOrPDUs)
                {
                    if (lf.LINFrameID == fr.ID)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    ResetECUFilterConfiguration(linEcu);
                    return;
                }
            }
            // ids of rx frames
            foreach (IConfiguredLINFrame lf in mConfiguredRxFramesList)
            {
                bool exists = false;
                foreach (IFrameOrPDU fr in linEcu.RxFrameOrPDUs)
                {
                    if (lf.LINFrameID == fr.ID)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    ResetECUFilterConfiguration(linEcu);
                    return;
                }
            }
        }
        /// <summary>
        /// when the ECU filter is no longer valid (db changed, channel changed, name changed, nodes number changed...)
        /// </summary>
        private void ResetECUFilterConfiguration(INode ecu)
        {
            // remove filter events. wrappers for CAPL functions on CANoe side that will be
            // removed regardless of the filter's value
            Boolean wasEnabled = this.mEnabled;
            // Events are removed with the current lists before Destroy disposes the frames.
            this.Disable();

            this.Destroy();
            this.Register();

            // Forced true so the following calls register events; the saved state is applied
            // afterwards.
            this.mEnabled = true;
            // create new entries (op_codes)
            // DBC might change --> entries need to be re-created
            this.UpdateDefaultTxRxFrameFilterLists(ecu);


            // add wrappers for CAPL functions on CANoe side that will be
            // removed regardless of the filter's value
            this.AddDefaultConfiguredEvents();

            // restore filter status
            // if filter was disabled before the UpdateDefaultRxTxLists,
            // then disable the filter (remove its events' wrappers,
            // so it doesn't change the filtering state)
            if (!wasEnabled)
            {
                // The events of both directions were just added, so a filter that was disabled
                // before has them removed again: the other direction's first, then its own.
                SetFilterDirection();
                this.Disable();
            }
            // UpdateData calls VerifyECUFilterConfiguration, which can call back into this method
            // if the database still differs from the new lists.
            this.UpdateData();
            SetFilterDirection();
        }
        /// <summary>
        /// add default wrapper events of CAPL functions on CANoe side to
        /// be parsed by the building block and converted to lin internal codes
        /// </summary>
        private void AddDefaultConfiguredEvents()
        {
            foreach (IConfiguredEvent e in mConfiguredTxFramesList)
            {
                mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
            }
            foreach (IConfiguredEvent e in mConfiguredRxFramesList)
            {
                mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
            }

        }

        /// <summary>
        /// updates the filter's database property value
        /// </summary>
        /// <param name="prop"></param>
        private void UpdateEcuDBProperty(IFilterProperty prop)
        {
            ECUFilterPropertyDatabase dbEcuProp = prop as ECUFilterPropertyDatabase;
            if (null != dbEcuProp)
            {
                if (DBConnectionExists)
                {
                    prop.Value = this.DBName;
                }
                else
                {
                    prop.Value = "";
                }
            }
        }

        public void Bind2Model(FilterModel m)
        {
            mModel = m;
            m.AddECUFilter(this);
        }
        /// <summary>
        /// Enables the filter -by sending events to the lin building block
        /// </summary>
        public void Enable()
        {
            // Returns early only when both flags are set; after deserialization of an enabled
            // filter mEnabledAfterRestart is false, so the first call still adds the events once.
            if (mEnabled && mEnabledAfterRestart)
            {
                return;
            }
            mEnabled = true;
            mEnabledAfterRestart = true;
            VDirection filterDirectionObj = new VDirection(this.Direction);
            // Tx and Uknown add Tx events and Rx and Uknown add Rx events, so Tx keeps only
            // the sent frames, Rx only the received ones, and Uknown both.
            if (filterDirectionObj.DirectionType == DirectionType.Tx || filterDirectionObj.DirectionType == DirectionType.Uknown)
            {
                foreach (IConfiguredEvent e in mConfiguredTxFramesList)
                {

                    // Overridden frames are left alone here because their events are managed by
                    // SetOveriddenFrameFilters.
                    if (!IsInList(this.mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                    }
                }
            }

            if (filterDirectionObj.DirectionType == DirectionType.Rx || filterDirectionObj.DirectionType == DirectionType.Uknown)
            {
                foreach (IConfiguredEvent e in mConfiguredRxFramesList)
                {

                    if (!ECUFilter.IsInList(this.mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.AddConfiguredEvent(e);
                    }
                }
            }
        }/* End Enable */

        /// <summary>
        /// Disables the filter- by sending remove channel events to the CAN building block
        /// </summary>
        public void Disable()
        {
            // mEnabled is cleared before the events are removed, so a repeated call returns at
            // once and removes nothing twice.
            if (!mEnabled)
            {
                return;
            }
            mEnabled = false;
            VDirection filterDirectionObj = new VDirection(this.Direction);

            // Mirrors Enable: removes the same set of events that Enable added for the current
            // direction, again skipping overridden frames.
            if (filterDirectionObj.DirectionType == DirectionType.Tx || filterDirectionObj.DirectionType == DirectionType.Uknown)
            {

                foreach (IConfiguredEvent e in mConfiguredTxFramesList)
                {

                    if (!IsInList(this.mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {

                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                }
            }

            if (filterDirectionObj.DirectionType == DirectionType.Rx || filterDirectionObj.DirectionType == DirectionType.Uknown)
            {
                foreach (IConfiguredEvent e in mConfiguredRxFramesList)
                {

                    if (!IsInList(this.mOveriddenFrameFilters, e as IConfiguredLINFrame))
                    {
                        mModel.GetLFBAppInterface().Hook.EventConfigurationChecker.RemoveConfiguredEvent(e);
                    }
                }
            }
        }/* End Disable */

        /// <summary>
        /// Destroys the rx and tx frame filter lists.
        /// </summary>
        public void Destroy()
        {
            foreach (IConfiguredEvent e in mConfiguredTxFramesList)
            {
                // Frames are disposed here, so they must not be used after Destroy.
                e.Dispose();
            }
            mConfiguredTxFramesList.Clear();

            foreach (IConfiguredEvent e in mConfiguredRxFramesList)
            {
                e.Dispose();
            }
            mConfiguredRxFramesList.Clear();

            mOveriddenFrameFilters.Clear();

            this.UnRegister();

        }/* End Destroy */
        private void UnRegister()
        {
            this.mModel.OnFrameFilterOverrideUpdate -= this.mModel_OnFrameFilterOverrideUpdate;
        }

        /* (De-)Serialization functions */
        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ECUFilter(SerializationInfo info, StreamingContext context)
        {
            SerializationVersion serVersion =
               (SerializationVersion)info.GetValue("SerializationVersion",
                                                    typeof(SerializationVersion));
            // Patch is compared with >= 0; for an unsigned or non-negative field this is always
            // true.
            if (serVersion.Patch >= 0)
            {
                mConfiguredTxFramesList = new List<IConfiguredLINFrame>();
                mConfiguredRxFramesList = new List<IConfiguredLINFrame>();
                mOveriddenFrameFilters = new List<IConfiguredLINFrame>();

                //in order to load the correct data base, the direction must be initialized first
                mCANoeDir = new VDirection(DirectionType.Uknown);
                mLastTRXDirection = new VDirection(DirectionType.Uknown);

                mName = info.GetString("LINEcuName");
                mDBName = info.GetString("DBName");
                this.AliasDBName = info.GetString("NetworkName");
                // Only the saved state is read; no events are registered during deserialization.
                mEnabled = (bool)info.GetValue("Enabled", typeof(bool));
                mChannel = info.GetUInt32("Channel");
                mDirection = info.GetString("Direction");

                mLastTRXDirection = new VDirection(mDirection);

                // These keys must match the ones written in GetObjectData.
                const string TXFRAME_NUMBEROF = "NumOfEcuTxFrames";
                const string TXFRAME_ENTRY = "linFrameTxFilter";
                const string RXFRAME_NUMBEROF = "NumOfEcuRxFrames";
                const string RXFRAME_ENTRY = "linFrameRxFilter";

                int iConfiguredTxFilters = info.GetInt32(TXFRAME_NUMBEROF);

                for (int i = 0; i < iConfiguredTxFilters; i++)
                {
                    // Frames are read back by index 0..count-1 under the key plus the index, e.g.
                    // "linFrameTxFilter0".
                    mConfiguredTxFramesList.Add(
                         (IConfiguredLINFrame)info.GetValue(TXFRAME_ENTRY + i, typeof(IConfiguredLINFrame)));
                }

                int iConfiguredRxFilters = info.GetInt32(RXFRAME_NUMBEROF);

                for (int i = 0; i < iConfiguredRxFilters; i++)
                {
                    mConfiguredRxFramesList.Add(
                        (IConfiguredLINFrame)info.GetValue(RXFRAME_ENTRY + i, typeof(IConfiguredLINFrame)));
                }
                // Deserialization only restores mEnabled without adding events; a false
                // mEnabledAfterRestart lets a later Enable() pass its early return and add the
                // events even though mEnabled is already true.
                this.mEnabledAfterRestart = !this.mEnabled;
            }
        }
        /// <summary>
        /// Serialize the filter data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            info.AddValue("LINEcuName", this.Name);
            info.AddValue("DBName", this.DBName);
            info.AddValue("NetworkName", this.AliasDBName);
            // cfg >= 4.9 extends channel to 64
            SerializationVersion cfgVersion = (SerializationVersion)context.Context;
            uint channel = this.Channel;
            // Configurations older than 4.9 allow at most 32 channels, so a higher channel is
            // saved as 32, e.g. 40 becomes 32.
            if (!cfgVersion.IsGreaterOrEqualTo(SerializationVersion.MakeVersion(4, 9, 0)))
            { // limit to 32 max channels if cfg < 4.9
                channel = Math.Min(32u, channel);
            }

            info.AddValue("Channel", channel);
            info.AddValue("Enabled", this.Enabled);
            info.AddValue("Direction", this.Direction);

            const string TXFRAME_NUMBEROF = "NumOfEcuTxFrames";
            const string TXFRAME_ENTRY = "linFrameTxFilter";
            const string RXFRAME_NUMBEROF = "NumOfEcuRxFrames";
            const string RXFRAME_ENTRY = "linFrameRxFilter";

            // serialize tx frame filters
            info.AddValue(TXFRAME_NUMBEROF, mConfiguredTxFramesList.Count);
            int count = 0;

            foreach (IConfiguredLINFrame configuredTxFrame in mConfiguredTxFramesList)
            {
                info.AddValue(TXFRAME_ENTRY + count, configuredTxFrame);
                ++count;
            }

            // serialize rx frame filters
            info.AddValue(RXFRAME_NUMBEROF, mConfiguredRxFramesList.Count);
            count = 0;

            foreach (IConfiguredLINFrame configuredRxFrame in mConfiguredRxFramesList)
            {
                info.AddValue(RXFRAME_ENTRY + count, configuredRxFrame);
                ++count;
            }
        }

        /// <summary>
        /// Retrieve the Filter properties to be displayed on the PIL
        /// </summary>
        /// <returns>A list of IFilterProperty objects</returns>
        public List<IFilterProperty> GetProperties()
        {
            // The property list is rebuilt on every call; the Init methods run only the first
            // time.
            this.CreateFilterProperties();
            return mFilterProperties;
        }

        /// <summary>
        /// Create all the filter properties
        /// </summary>
        private void CreateFilterProperties()
        {
            // Initial values are taken from the frames only on the first build; later builds leave
            // the property values to the property classes.
            bool initProperties = null == mFilterProperties;
            mFilterProperties = new List<IFilterProperty>();

            ECUFilterPropertyChannel ecuChannel = new ECUFilterPropertyChannel(this);
            mFilterProperties.Add(ecuChannel);

            ECUFilterPropertyEnabled ecuEnabled = new ECUFilterPropertyEnabled(this);
            mFilterProperties.Add(ecuEnabled);

            ECUFilterPropertyDirection ecuDirectionProp = new ECUFilterPropertyDirection(this);
            if (initProperties)
            {
                this.InitECUDirectionProp(ref ecuDirectionProp);
            }
            mFilterProperties.Add(ecuDirectionProp);


            ECUPropertyValidFrame ecuValidFrameProp = new ECUPropertyValidFrame(this);
            if (initProperties)
            {
                this.InitEcuValidFrameProp(ref ecuValidFrameProp);
            }
            mFilterProperties.Add(ecuValidFrameProp);

            ECUPropertyNoResponse ecuNoResponse = new ECUPropertyNoResponse(this);
            if (initProperties)
            {
                this.InitEcuNoResponseProperty(ref ecuNoResponse);
            }
            mFilterProperties.Add(ecuNoResponse);

            ECUPropertyCSError ecuCSError = new ECUPropertyCSError(this);
            if (initProperties)
            {
                this.InitEcuCSErrorProperty(ref ecuCSError);
            }
            mFilterProperties.Add(ecuCSError);

            ECUPropertyIllegalResponse ecuIllegalResp = new ECUPropertyIllegalResponse(this);
            if (initProperties)
            {
                this.InitEcuIllegalResponse(ref ecuIllegalResp);
            }
            mFilterProperties.Add(ecuIllegalResp);


            ECUFilterPropertyDatabase ecuDatabase = new ECUFilterPropertyDatabase(this);
            if (initProperties)
            {
                this.InitEcuDBProperty(ref ecuDatabase);
            }
            mFilterProperties.Add(ecuDatabase);

            ECUFilterPropertyNodeName ecuNodeName = new ECUFilterPropertyNodeName(this);
            mFilterProperties.Add(ecuNodeName);

            ECUFilterPropertyNodeAddress ecuNodeAddress = new ECUFilterPropertyNodeAddress(this);
            mFilterProperties.Add(ecuNodeAddress);
        }

        private void InitEcuDBProperty(ref ECUFilterPropertyDatabase ecuDBProperty)
        {
            ecuDBProperty.Value = this.mDBName;
        }

        internal void InitEcuIllegalResponse(ref ECUPropertyIllegalResponse ecuIllegalResp)
        {
            // The first Tx or, failing that, first Rx frame stands for the whole node, because the
            // setters push each flag to every frame.
            if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0 &&
                mConfiguredTxFramesList[0].IllegalResponse) ||
                (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0 &&
                mConfiguredRxFramesList[0].IllegalResponse))
            {
                ecuIllegalResp.Value = new BoolType(eBoolType.Yes).ToString();

            }
            else
            {
                ecuIllegalResp.Value = new BoolType(eBoolType.No).ToString();
            }
        }
        internal void InitEcuCSErrorProperty(ref ECUPropertyCSError ecuCSError)
        {
            if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0 &&
                mConfiguredTxFramesList[0].CSError) ||
                (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0 &&
                mConfiguredRxFramesList[0].CSError))
            {
                ecuCSError.Value = new BoolType(eBoolType.Yes).ToString();

            }
            else
            {
                ecuCSError.Value = new BoolType(eBoolType.No).ToString();
            }
        }
        internal void InitEcuNoResponseProperty(ref ECUPropertyNoResponse ecuNoResponse)
        {
            if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0 &&
                mConfiguredTxFramesList[0].NoResponse) ||
                (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0 &&
                mConfiguredRxFramesList[0].NoResponse))
            {
                ecuNoResponse.Value = new BoolType(eBoolType.Yes).ToString();

            }
            else
            {
                ecuNoResponse.Value = new BoolType(eBoolType.No).ToString();
            }
        }
        internal void InitEcuValidFrameProp(ref ECUPropertyValidFrame ecuValidFrameProp)
        {
            if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0 && mConfiguredTxFramesList[0].ValidFrame)
                ||
                (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0 && mConfiguredRxFramesList[0].ValidFrame))
            {
                ecuValidFrameProp.Value = new BoolType(eBoolType.Yes).ToString();
            }
            else
            {
                ecuValidFrameProp.Value = new BoolType(eBoolType.No).ToString();
            }
        }

        internal void InitECUDirectionProp(ref ECUFilterPropertyDirection ecuDirectionProp)
        {
            // DirFlag 1 maps to Tx and 2 to Rx, checked on the first frame of either list; any
            // other value or empty lists keep the filter's direction (a restored one included).
            if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0
                && mConfiguredTxFramesList[0].DirFlag == 1)
                || (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0
                && mConfiguredRxFramesList[0].DirFlag == 1))
            {
                ecuDirectionProp.Value = new VDirection(DirectionType.Tx).ToString();

            }
            else if ((mConfiguredTxFramesList != null && mConfiguredTxFramesList.Count > 0
                && mConfiguredTxFramesList[0].DirFlag == 2) ||
                (mConfiguredRxFramesList != null && mConfiguredRxFramesList.Count > 0
                && mConfiguredRxFramesList[0].DirFlag == 2))
            {
                ecuDirectionProp.Value = new VDirection(DirectionType.Rx).ToString();
            }
            else
            {
                ecuDirectionProp.Value = mDirection;
            }
        }

        //-GETTERS-//
        public string NodeAddress
        {
            get { return mNodeAddress; }
        }
    }
}
