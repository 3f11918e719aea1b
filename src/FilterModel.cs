/*
 * Keeps the LIN filter block's list of filters and, for each filter, the on/off state last applied
 * to it, so a filter's Enable or Disable is only called when that state changes. New filters are
 * built by the Create methods from a configured event made by the application's factory. They then
 * go through the Add methods, which append the filter, apply its state, tell the window (only when
 * one exists) and rebuild the active frame list. Deleting, cloning, filter-mode changes and
 * database changes reuse the same EnableFilter and UpdateFrameFilterOverride path. Most changes
 * also mark the application configuration as modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NDB = Vector.CANalyzer.DatabaseUtils;
using CANoeAPI = Vector.CANalyzer;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal class FilterModel
    {
        /// <summary>
        /// This nested delegate hides System.EventHandler inside the class, which is why the
        /// constructor names System.EventHandler in full when it subscribes to the component.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);

        public delegate void FilterPropertyChangedHandler(object sender, IConfiguredLINFilter data, string property);
        public event FilterPropertyChangedHandler OnFilterPropertyChanged;

        public delegate void NewFrameFilterHandler(object sender, IConfiguredFrameFilter data);
        public event NewFrameFilterHandler OnNewFrameFilterCreated;

        public delegate void NewECUFilterHandler(object sender, IConfiguredECUFilter data);
        public event NewECUFilterHandler OnNewECUFilterCreated;

        public delegate void NewEventFilterHandler(object sender, IConfiguredLINEventFilter data);
        public event NewEventFilterHandler OnNewEventFilterCreated;

        public delegate void DeleteFilterHandler(object sender, IConfiguredFilter data);
        public event DeleteFilterHandler OnFilterDeleted;

        public delegate void FrameFilterOverrideHandler(object sender, List<IConfiguredLINFrame> data);
        public event FrameFilterOverrideHandler OnFrameFilterOverrideUpdate;

        private FilterBlockComponent mFilterBlockComponent;
        /// <summary>
        /// Filters in the order they were added. Every FrameFilter in here needs an entry in
        /// mFilter2EnabledMap before UpdateFrameFilterOverride runs, because that method reads the
        /// map with the indexer.
        /// </summary>
        private List<IConfiguredFilter> mFilterSet;
        /// <summary>
        /// Holds the state EnableFilter last applied per filter. A filter that is missing here has
        /// never passed through EnableFilter.
        /// </summary>
        private Dictionary<IConfiguredFilter, bool> mFilter2EnabledMap;
        /// <summary>
        /// This one list instance is cleared and refilled on every rebuild, and the same instance
        /// is passed to OnFrameFilterOverrideUpdate handlers.
        /// </summary>
        private List<IConfiguredLINFrame> mActiveFrameFilter = new List<IConfiguredLINFrame>();

        /// <summary>
        /// Returns a list of all filters
        /// </summary>
        public List<IConfiguredFilter> Filters
        {
            get 
            { 
                return mFilterSet; 
            }
        }

        /// <summary>
        /// Returns a list all active frame filters
        /// </summary>
        public List<IConfiguredLINFrame> ActiveFrameFilters
        {
            get { return mActiveFrameFilter; }
        }
        
        /// <summary>
        /// Construction
        /// </summary>
        public FilterModel(FilterBlockComponent component)
        {
            // The component builds this model only after its configuration is set, and the
            // subscription below relies on that.
            this.mFilterBlockComponent = component;
            mFilterSet = new List<IConfiguredFilter>();
            mFilter2EnabledMap = new Dictionary<IConfiguredFilter,bool>();
            mFilterBlockComponent.OnDatabaseChanged +=
                new System.EventHandler(mComponent_OnDatabaseChanged);
            (this.mFilterBlockComponent.ComponentConfiguration).OnFilterSettingsChanged += 
                this.Configuration_OnFilterSettingsChanged;
        }

        /// <summary>
        /// On filter setting changed (Static + Time Filter)
        /// </summary>
        private void Configuration_OnFilterSettingsChanged(object sender, OperationMode mode)
        {
            // The filter mode decides how an Ignored flag maps to on or off, so each event
            // filter's stored flag is run through EnableFilter again under the new mode.
            foreach(IConfiguredLINFilter filter in mFilterSet)
            {
                IConfiguredLINEventFilter evFilter = filter as IConfiguredLINEventFilter;
                if(evFilter != null)
                {
                    EnableFilter(evFilter, evFilter.Enabled.Value);
                }
            }
        }

        /// <summary>
        /// Calles by CG initialization(!).
        /// Simulates new filter events to add filter to window
        /// </summary>
        internal void LoadSerializedFilters()
        {
            foreach (IConfiguredLINFilter filter in 
                mFilterBlockComponent.ApplicationInterface.SerializedFilters)
            {
                // Each serialized filter is bound to this model and refreshed from the database.
                // ECU filters are also registered.
                filter.Bind2Model(this);
                filter.UpdateData();
                ECUFilter ecu = filter as ECUFilter;
                if (ecu != null)
                {
                    ecu.Register();
                }
            }
            // Runs after the loop, so only event types with no filter among the current filters
            // get a new one.
            CreateStaticEventFilters();
        }

        /// <summary>
        /// Create static LIN Event filters
        /// </summary>
        internal void CreateStaticEventFilters()
        {
            //one filter for all online event types are necessary
            int typeCnt = (int)eLINEventFilterType.TypeCount;
            // One slot per event type. A slot is set when a filter of that type already exists.
            bool[] hasTypes = new bool[typeCnt];
            foreach (IConfiguredLINFilter filter in mFilterSet)
            {
                LINEventFilter eventFilter = filter as LINEventFilter;
                if (eventFilter != null)
                {
                    int type = (int)eventFilter.LINEventType;
                    // Types outside 0 to TypeCount-1 are skipped and cannot index past the array.
                    if (type >= 0 && type < hasTypes.Length)
                    {
                        hasTypes[type] = true;
                    }
                }
            }

            // Example: with TypeCount 3 and existing filters of types 0 and 2, only type 1 gets a
            // new filter.
            for (int i = 0; i < hasTypes.Length; i++)
            {
                if (!(hasTypes[i]))
                {
                    LINEventFilter ev = CreateLINEventFilter((eLINEventFilterType)i);
                    // CreateLINEventFilter has already added the filter to the model. It is also
                    // appended here to the application's serialized filters.
                    mFilterBlockComponent.ApplicationInterface.SerializedFilters.Add(ev);
                }
            }
        }

        #region Filter callback

		/// <summary>
        /// Add new Frame filter
        /// </summary>
        internal void AddFrameFilter(IConfiguredFrameFilter frame)
        {
            // Added before EnableFilter, which writes the map entry and then rebuilds the active
            // list from mFilterSet.
            mFilterSet.Add(frame);
            EnableFilter(frame, frame.Enabled);
            // No notification is sent while the component has no window control.
            if (mFilterBlockComponent.Control != null &&
                OnNewFrameFilterCreated != null)
            {
                OnNewFrameFilterCreated(this, frame);
            }
            UpdateFrameFilterOverride();
        }

        /// <summary>
        /// Add new node filter
        /// </summary>
        internal void AddECUFilter(IConfiguredECUFilter ecu)
        {
            // Same sequence as AddFrameFilter, except that the active frame list is not rebuilt a
            // second time.
            mFilterSet.Add(ecu);
            EnableFilter(ecu, ecu.Enabled);
            if (mFilterBlockComponent.Control != null &&
                OnNewECUFilterCreated != null)
            {
                OnNewECUFilterCreated(this, ecu);
            }
        }

        /// <summary>
        /// Add new event filter
        /// </summary>
        internal void AddEventFilter(LINEventFilter eventFilter)
        {
            mFilterSet.Add(eventFilter);
            // Event filters take their state from EnabledEvFilter rather than Enabled.
            EnableFilter(eventFilter, eventFilter.EnabledEvFilter);
            if (mFilterBlockComponent.Control != null &&
                OnNewEventFilterCreated != null)
            {
                OnNewEventFilterCreated(this, eventFilter);
            }
        }



        #endregion

        #region Filter creation and new filter callback

        /// <summary>
        /// Create Frame filter according to the given symbol selection item
        /// </summary>
        internal void CreateDatabaseFrameFilter(SymbolSelectionItem item)
        {
            // A new manager is created on each call, and every exit path below disposes it,
            // including the early returns and the exception path.
            NDB.DBLibManager databaseManager = GetDBLibManager();
            try
            {
                // Get the Application Channel and the Network
                
                NDB.AppChannelMapping coll = databaseManager.GetAppChannelMapping(item.DatabaseName);
                // For a multichannel database we need to find out the
                // channel of the network that holds the message
                
                // We are looking for the channelnumber of the networkchannel. So we set it to wildcard
                uint channel = ApplicationChannel.CHANNEL_WILDCARD;
                // For a multichannel database, LIN channels 1 to N are scanned. The first one
                // whose network name equals the item's network wins. Example: with three channels
                // on networks A, B and B and item network B, the channel is 2.
                if (!coll.IsSingleChannel())
                {
                    // Find out information about our LIN channel(s)
                    // -> Usually it is just one network which can have
                    //    more channels.
                    int channels = this.GetCANoeAppInterface().Configuration.GetChannels(BusType.BusType_LIN);
                    for (int i = 1; i <= channels; i++)
                    {
                        // Search the channel with the correct network
                        ApplicationChannel linChannel = new ApplicationChannel((uint)i, BusType.BusType_LIN);
                        if (this.GetCANoeAppInterface().Configuration.GetNetworkName(linChannel).Equals(
                            item.NetworkName, StringComparison.InvariantCulture))
                        {
                            // The first LIN channel with this network is the one to be used for the 
                            // network in the application. We will use this for the filter!
                            channel = (uint)i;
                            // If no channel matches, channel stays the wildcard, and the check
                            // below returns without creating a filter.
                            break;
                        }
                    }
                }
                else
                {
                    // for SingleChannel Databases the Mapping returns the Application Channel "CHANNEL_WILDCARD", but we need the 
                    // appchannel of which the network is mapped to.
                    channel = coll.ConvertToAppChannel().ChannelNumber;
                }

                // Validate channel
                if (channel == ApplicationChannel.CHANNEL_WILDCARD)
                {
                    // An unresolved channel quietly ends the method: no filter is created, no
                    // message is shown and the configuration is not marked modified.
                    databaseManager.Dispose();
                    return;
                }
                // Get the LINnetwork Object 
                Vector.COMdbLib.ILINBus network = databaseManager.GetLINNetworkForChannel((ushort)channel);
                // With no LIN network for the channel, the method also returns without a filter.
                if (network == null)
                {
                    databaseManager.Dispose();
                    return;
                }


                Vector.COMdbLib.ILINFrame framedb =
                    network.LINFrames.GetLINFrameByName(item.MessageName);

                // The configured frame is made from the database frame's ID and the resolved
                // channel number.
                IConfiguredEvent evFilter = mFilterBlockComponent.ApplicationInterface.Application.
                        ConfiguredEventFactory.CreateLINConfiguredFrame(framedb.ID, channel);
                FrameFilter frameFilter = new FrameFilter(evFilter as IConfiguredLINFrame, this, true);
                frameFilter.Enable();
                AddFrameFilter(frameFilter);
                // Set the configuration to 'dirty'
                mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
                databaseManager.Dispose();
                // Re-raises a property change for all filters, which also marks the configuration
                // modified again.
                UpdateHexDecView();
            }
            catch (Exception e)
            {
                // Shows the full exception text, releases the manager, then rethrows so the caller
                // still sees the failure.
                MessageBox.Show(e.ToString());
                databaseManager.Dispose();
                throw;
            }
        }
        
        /// <summary>
        /// Create a new raw frame filter
        /// </summary>
        internal void CreateRawFrameFilter(uint linid,uint channel)
        {
            // Same as the database path, but the LIN ID and channel are used exactly as given,
            // with no database lookup.
            IConfiguredEvent evFilter = mFilterBlockComponent.ApplicationInterface.Application.
                        ConfiguredEventFactory.CreateLINConfiguredFrame(linid, channel);
            FrameFilter frameFilter = new FrameFilter(evFilter as IConfiguredLINFrame, this, true);
            frameFilter.Enable();
            AddFrameFilter(frameFilter);
            // Set the configuration to 'dirty'
            mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
            UpdateHexDecView();
        }

        internal IConfiguredLINFrame CreateNodeFrameFilter(uint linid, uint channel)
        {
            // A wildcard channel is replaced with channel 1.
            if (channel == ApplicationChannel.CHANNEL_WILDCARD)
            {
                channel = 1;
            }
            // The frame is only created here. It is not wrapped in a filter or added to the model.
            // The result is null if the factory's event is not an IConfiguredLINFrame.
            IConfiguredEvent evFilter = mFilterBlockComponent.ApplicationInterface.Application.
                        ConfiguredEventFactory.CreateLINConfiguredFrame(linid, channel);

            return evFilter as IConfiguredLINFrame;
        }

        /// <summary>
        /// Create a new node filter
        /// </summary>
        internal void CreateECUFilter(string ecuName, string dbAliasName, string linNetworkName)
        {
            // The new ECU filter is enabled, added to the model and the window, and the
            // configuration is marked modified.
            ECUFilter ecuFilter = new ECUFilter(ecuName, dbAliasName, linNetworkName, this);
            ecuFilter.Enable();
            AddECUFilter(ecuFilter);
            mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
        }

        /// <summary>
        /// Create a new event filter
        /// </summary>
        internal LINEventFilter CreateLINEventFilter(eLINEventFilterType linEvent)
        {
            // Event filters are always created with uint.MaxValue as the channel.
            uint channel = uint.MaxValue;
            IConfiguredEvent evFilter = mFilterBlockComponent.ApplicationInterface.Application.
                        ConfiguredEventFactory.CreateLINConfiguredEvent((int)linEvent, channel);
            // The filter is returned so that CreateStaticEventFilters can also store it among the
            // serialized filters.
            LINEventFilter eventFilter = new LINEventFilter(evFilter as IConfiguredLINEvent, this);
            eventFilter.Enable();
            AddEventFilter(eventFilter);
            return eventFilter;
        }

        #endregion

        #region Filter management

        /// <summary>
        /// Maps the flag to an on/off state using the filter mode. In pass mode, Ignored and
        /// Enabled become on, so ignored events pass as well. In block mode, only Enabled
        /// becomes on.
        /// </summary>
        internal void EnableFilter(IConfiguredFilter filter, ActivationFlag enable)
        {
            // A flag value other than Ignored, Enabled or Disabled goes to the else branches: off
            // in pass mode and on in block mode.
            if (mFilterBlockComponent.ComponentConfiguration.FilterMode == OperationMode.PassFilter)
            {
                if (enable == ActivationFlag.Ignored || enable == ActivationFlag.Enabled)
                {
                    EnableFilter(filter, true);
                }
                else
                {
                    EnableFilter(filter, false);
                }
            }
            else
            {
                if (enable == ActivationFlag.Ignored || enable == ActivationFlag.Disabled)
                {
                    EnableFilter(filter, false);
                }
                else
                {
                    EnableFilter(filter, true);
                }
            }
        }

        /// <summary>
        /// Example: a filter first passed false is recorded as off with no call. A second false
        /// does nothing. A later true calls Enable once. Disable is never called on a filter this
        /// method has not seen before.
        /// </summary>
        internal void EnableFilter(IConfiguredFilter filter, bool enable)
        {
            bool isRegistered;
            if(mFilter2EnabledMap.TryGetValue(filter, out isRegistered))
            {
                if(isRegistered != enable)
                {
                    mFilter2EnabledMap[filter] = enable;
                    if (enable)
                    {
                        filter.Enable();
                    }
                    else
                    {
                        filter.Disable();
                    }
                }
            }
            else
            {
                mFilter2EnabledMap[filter] = enable;
                if (enable)
                {
                    filter.Enable();
                }
            }
            // Runs on every call, even when nothing changed, so the listeners always get a fresh
            // active frame list.
            UpdateFrameFilterOverride();
        }

        private void DeleteFilter(IConfiguredFilter filter)
        {
            // Turned off while it is still in the map, so Disable is called only if it was on.
            EnableFilter(filter, false);
            // Removed from the set before the map, so the rebuilds after this point never look up
            // a missing map entry.
            mFilterSet.Remove(filter);
            mFilter2EnabledMap.Remove(filter);
            filter.Destroy();
            if(OnFilterDeleted != null)
            {
                OnFilterDeleted(this, filter);
            }
            UpdateFrameFilterOverride();
        }

        /// <summary>
        /// The list passed in must not be Filters itself, because each DeleteFilter removes from
        /// that list while this loop runs over it.
        /// </summary>
        internal void DeleteFilters(List<IConfiguredFilter> filters, bool setDirty)
        {
            foreach (IConfiguredFilter filter in filters)
            {
                DeleteFilter(filter);
            }
            // Lets callers remove filters without marking the configuration modified.
            if (setDirty)
            {
                mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
            }
            UpdateFrameFilterOverride();
        }

        /// <summary>
        /// Frame filters are checked first, then ECU filters. Event filters and other kinds are
        /// skipped and not cloned.
        /// </summary>
        private void CloneAndAddFilter(IConfiguredFilter filter)
        {
            IConfiguredFrameFilter frameFilter = filter as IConfiguredFrameFilter;
            if (frameFilter != null)
            {
                this.CloneFrameFilter(frameFilter);
            }
            else
            {
                IConfiguredECUFilter ecuFilter = filter as IConfiguredECUFilter;
                if (ecuFilter != null)
                {
                    this.CloneECUFilter(ecuFilter);
                }
            }
        }

        /// <summary>
        /// Cretas cloned filter based on given list
        /// </summary>
        internal void CreateClonedFilters(List<IConfiguredFilter> filters)
        {
            // A null or empty list returns early and does not mark the configuration modified.
            if(filters == null || !filters.Any())
            {
                return;
            }
            // Each clone is added with its own notification, and the view refresh and modified
            // mark run once afterwards.
            filters.ForEach(CloneAndAddFilter);
            UpdateHexDecView();
            mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
        }

        private void CloneFrameFilter(IConfiguredFrameFilter copyItem)
        {
            if (copyItem != null)
            {
                // Only FrameFilter instances can be cloned. Other frame filter types are skipped
                // without notice.
                FrameFilter frameFilter = copyItem as FrameFilter;
                if(frameFilter == null)
                {
                    return;
                }
                IConfiguredFrameFilter newFilter = frameFilter.Clone();
                AddFrameFilter(newFilter);
            }
        }

        private void CloneECUFilter(IConfiguredECUFilter copyItem)
        {
            if (copyItem != null)
            {
                ECUFilter ecuFilter = copyItem as ECUFilter;
                if (ecuFilter == null)
                {
                    return;
                }

                // Clone may return null, and in that case nothing is added.
                IConfiguredECUFilter newFilter = ecuFilter.Clone();
                if (newFilter != null)
                {
                    AddECUFilter(newFilter);
                }
            }
        }

        /// <summary>
        /// Update member that need to be updated after pass/block state of filter changed
        /// </summary>
        private void UpdateFrameFilterOverride()
        {
            // Only FrameFilter instances whose map entry is true are collected, in the order of
            // mFilterSet.
            mActiveFrameFilter.Clear();
            foreach(IConfiguredFilter filter in mFilterSet)
            {
                FrameFilter frameFilter = filter as FrameFilter;
                if (frameFilter != null && mFilter2EnabledMap[filter])
                {
                    mActiveFrameFilter.Add(frameFilter.ConfiguredLINFrameEvent);
                }
            }
            if (OnFrameFilterOverrideUpdate != null)
            {
                OnFrameFilterOverrideUpdate(this, mActiveFrameFilter);
            }            
        }

        #endregion
        
        /// <summary>
        /// Refreshes the filter's data, notifies listeners, then marks the configuration modified.
        /// Each call sets the modified mark.
        /// </summary>
        internal void RaisePropertyChangedEvent(IConfiguredLINFilter filter, string property)
        {
            filter.UpdateData();
            if (OnFilterPropertyChanged != null)
            {
                OnFilterPropertyChanged(this, filter, property);
            }
            mFilterBlockComponent.ApplicationInterface.Application.Configuration.SetModified();
        }

        /// <summary>
        /// Raises one change per filter with an empty property name, so the configuration is marked
        /// modified once per filter.
        /// </summary>
        internal void UpdateHexDecView()
        {
            if(Filters == null)
            {
                return;
            }
            foreach(IConfiguredLINFilter filter in Filters)
            {
                RaisePropertyChangedEvent(filter, string.Empty);
            }
        }


        /// <summary>
        /// Slot for OnDatabaseChanged()-Event
        /// Update database to configured filters
        /// </summary>
        void mComponent_OnDatabaseChanged(object sender, EventArgs e)
        {
            // Refreshes each filter and notifies listeners the same way as
            // RaisePropertyChangedEvent, but does not mark the configuration modified.
            foreach (IConfiguredLINFilter item in mFilterSet)
            {
                item.UpdateData();
                if (this.OnFilterPropertyChanged != null)
                    this.OnFilterPropertyChanged(this, item, string.Empty);
            }
        }

        /// <summary>
        /// Access method to CANoe application interface
        /// </summary>
        internal IApplication GetCANoeAppInterface()
        {
            return mFilterBlockComponent.ApplicationInterface.Application;
        }

        /// <summary>
        /// Access method to LIN Frame Blocking application interface
        /// </summary>
        internal ApplicationProxy GetLFBAppInterface()
        {
            return mFilterBlockComponent.ApplicationInterface;
        }

        /// <summary>
        /// Returns LIN FB Component
        /// </summary>
        internal FilterBlockComponent GetLINFBComponent()
        {
            return mFilterBlockComponent;
        }

        /// <summary>
        /// Returns database manager
        /// </summary>
        internal NDB.DBLibManager GetDBLibManager()
        {
            // Returns a new manager on each call. The caller owns it and must dispose it, as
            // CreateDatabaseFrameFilter does.
            return new NDB.DBLibManager(this.mFilterBlockComponent.ApplicationInterface.Application.Database); 
        }
    }
}
