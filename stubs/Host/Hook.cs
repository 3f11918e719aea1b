// Stand-in for the measurement host's LIN filter block runtime: the hook through which the block
// registers its configured LIN frames and events, and those configured events themselves.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Vector.COMdbLib;

namespace Vector.CANalyzer.LIN
{
    /// <summary>Marks the host's LIN filter block component.</summary>
    public interface ILINFilterBlock
    {
    }

    public interface ILINFilterBlockHook : IRuntimeHook
    {
        /// <summary>True: frames without a configured event are blocked (pass filter mode).</summary>
        bool BlockUnconfigured { get; set; }
        bool BlockEnabled { get; set; }
        bool BlockStatusChangeableDuringMeasurement { get; }
        ConfiguredEventChecker EventConfigurationChecker { get; }
    }

    /// <summary>The hook that the host gives a LIN filter block.</summary>
    public class LINFilterBlockHook : ILINFilterBlockHook
    {
        private bool mActivated = true;

        public LINFilterBlockHook()
        {
            EventConfigurationChecker = new ConfiguredEventChecker();
        }

        public event EventHandler<IRuntimeHook.FunctionBlockActivatedChangedEventArgs> ActivatedChanged;

        public bool BlockUnconfigured { get; set; }
        public bool BlockEnabled { get; set; }
        public bool BlockStatusChangeableDuringMeasurement { get; set; }
        public ConfiguredEventChecker EventConfigurationChecker { get; }
        public bool IsDisposed { get; private set; }

        /// <summary>The events registered now.</summary>
        public IList<IConfiguredEvent> ConfiguredEvents
        {
            get { return EventConfigurationChecker.ConfiguredEvents; }
        }

        /// <summary>Whether the host runs the block; a change raises ActivatedChanged.</summary>
        public bool Activated
        {
            get { return mActivated; }
            set
            {
                if (mActivated == value)
                    return;
                mActivated = value;
                ActivatedChanged?.Invoke(this, new IRuntimeHook.FunctionBlockActivatedChangedEventArgs(value));
            }
        }

        public void Dispose()
        {
            IsDisposed = true;
            EventConfigurationChecker.Clear();
        }
    }

    /// <summary>Keeps the set of configured events that the block has registered.</summary>
    public class ConfiguredEventChecker
    {
        private readonly List<IConfiguredEvent> mEvents = new List<IConfiguredEvent>();

        public IList<IConfiguredEvent> ConfiguredEvents
        {
            get { return new ReadOnlyCollection<IConfiguredEvent>(mEvents); }
        }

        public void AddConfiguredEvent(IConfiguredEvent configuredEvent)
        {
            if (configuredEvent != null && !mEvents.Contains(configuredEvent))
                mEvents.Add(configuredEvent);
        }

        public void RemoveConfiguredEvent(IConfiguredEvent configuredEvent)
        {
            mEvents.Remove(configuredEvent);
        }

        internal void Clear()
        {
            mEvents.Clear();
        }
    }

    public interface IConfiguredLINFrame : IConfiguredEvent
    {
        uint LINFrameID { get; set; }
        uint ChannelNumber { get; set; }
        /// <summary>1 = Rx, 2 = Tx, 3 = both.</summary>
        int DirFlag { get; set; }
        bool ValidFrame { get; set; }
        bool CSError { get; set; }
        bool IllegalResponse { get; set; }
        bool NoResponse { get; set; }
        bool ConsiderResponseContent { get; set; }
        bool ConsiderInitalNAD { get; set; }
        bool ConsiderConfiguredNAD { get; set; }
        byte InitialNAD { get; set; }
        byte ConfiguredNAD { get; set; }
        uint SupplierID { get; set; }
        uint FunctionID { get; set; }
    }

    public interface IConfiguredLINEvent : IConfiguredEvent
    {
        /// <summary>An eLINConfiguredEventType value (0..7).</summary>
        int FilterEventType { get; }
        uint ChannelNumber { get; set; }
    }

    /// <summary>A configured LIN frame; its symbol is looked up in the host's database on each call.</summary>
    [Serializable]
    public class ConfiguredLINFrame : IConfiguredLINFrame
    {
        private readonly HostApplication mApplication;

        internal ConfiguredLINFrame(HostApplication application, uint linId, uint channel)
        {
            mApplication = application;
            LINFrameID = linId;
            ChannelNumber = channel;
        }

        public uint LINFrameID { get; set; }
        public uint ChannelNumber { get; set; }
        public int DirFlag { get; set; }
        public bool ValidFrame { get; set; }
        public bool CSError { get; set; }
        public bool IllegalResponse { get; set; }
        public bool NoResponse { get; set; }
        public bool ConsiderResponseContent { get; set; }
        public bool ConsiderInitalNAD { get; set; }
        public bool ConsiderConfiguredNAD { get; set; }
        public byte InitialNAD { get; set; }
        public byte ConfiguredNAD { get; set; }
        public uint SupplierID { get; set; }
        public uint FunctionID { get; set; }
        public bool IsDisposed { get; private set; }

        public SymbolSelectionItem GetSymbolicData()
        {
            LinNetwork network = mApplication.Database.FindNetworkForChannel(ChannelNumber);
            LinFrame frame = network == null ? null : network.FindFrame(LINFrameID);
            if (frame == null)
                return null;
            return new SymbolSelectionItem
            {
                BusType = BusType.LIN,
                ItemType = SymbolItemType.Message,
                Name = frame.Name,
                MessageName = frame.Name,
                DatabaseName = network.File.Name,
                NetworkName = network.Name
            };
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    /// <summary>A configured LIN bus event (error or status event of one type).</summary>
    [Serializable]
    public class ConfiguredLINEvent : IConfiguredLINEvent
    {
        internal ConfiguredLINEvent(int eventType, uint channel)
        {
            FilterEventType = eventType;
            ChannelNumber = channel;
        }

        public int FilterEventType { get; }
        public uint ChannelNumber { get; set; }
        public bool IsDisposed { get; private set; }

        /// <summary>Bus events have no database symbol.</summary>
        public SymbolSelectionItem GetSymbolicData()
        {
            return null;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
