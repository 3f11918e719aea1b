// Stand-in for the measurement host: its application object with configuration, options,
// measurement, help, configured-event factory and symbol selection, and the host's contracts
// that a loaded component implements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.Serialization;
using Vector.SymbolSelection.Controls;

namespace Vector.CANalyzer
{
    /// <summary>The host application as a component sees it.</summary>
    public interface IApplication
    {
        HostConfiguration Configuration { get; }
        HostDatabase Database { get; }
        HostOptions Options { get; }
        HostMeasurement Measurement { get; }
        HostEventFactory ConfiguredEventFactory { get; }
        void ShowHelp(uint helpId);
        Form GetSymbolSelectionDialog();
    }

    /// <summary>
    /// The stand-in host. Everything it reports is computed from its configuration and database;
    /// it also offers what the host's user does (measurement, options, save and open).
    /// </summary>
    [Serializable]
    public class HostApplication : IApplication
    {
        public HostApplication()
        {
            Configuration = new HostConfiguration();
            Database = new HostDatabase(this);
            Options = new HostOptions();
            Measurement = new HostMeasurement();
            ConfiguredEventFactory = new HostEventFactory(this);
            ConfigurationVersion = SerializationVersion.MakeVersion(5, 0, 0);
        }

        public HostConfiguration Configuration { get; }
        public HostDatabase Database { get; }
        public HostOptions Options { get; }
        public HostMeasurement Measurement { get; }
        public HostEventFactory ConfiguredEventFactory { get; }

        /// <summary>Version of the configuration being saved or opened; handed to components in StreamingContext.Context.</summary>
        public SerializationVersion ConfigurationVersion { get; set; }

        /// <summary>The help id most recently shown (0 before any).</summary>
        public uint LastHelpId { get; private set; }

        /// <summary>Raised with each symbol selection dialog handed out, before the caller sets it up and shows it.</summary>
        public event Action<SymbolSelectionDialog> SymbolSelectionDialogCreated;

        public void ShowHelp(uint helpId)
        {
            LastHelpId = helpId;
        }

        public Form GetSymbolSelectionDialog()
        {
            SymbolSelectionDialog dlg = new SymbolSelectionDialog(Database);
            SymbolSelectionDialogCreated?.Invoke(dlg);
            return dlg;
        }

        public void AddMeasurementClient(IMeasurementClient client)
        {
            if (!Measurement.Clients.Contains(client))
                Measurement.Clients.Add(client);
        }

        public void RemoveMeasurementClient(IMeasurementClient client)
        {
            Measurement.Clients.Remove(client);
        }

        /// <summary>Saves a component as the host does: pending edits are committed first, versionable objects get their version.</summary>
        public void SaveComponent(Stream stream, object component)
        {
            Configuration.RaiseCommitPendingActions();
            CreateFormatter().Serialize(stream, component);
            Configuration.Modified = false;
        }

        /// <summary>Restores a component saved by SaveComponent; its application reference is this host.</summary>
        public object OpenComponent(Stream stream)
        {
            return CreateFormatter().Deserialize(stream);
        }

        private BinaryFormatter CreateFormatter()
        {
            return new BinaryFormatter(new HostSurrogateSelector(this),
                new StreamingContext(StreamingContextStates.File, ConfigurationVersion));
        }
    }

    /// <summary>The host's configuration: LIN channels with their networks, modified flag and notifications.</summary>
    public class HostConfiguration
    {
        private readonly List<string> mLinNetworks = new List<string>();

        public event EventHandler ConfigurationOpened;
        public event EventHandler ChannelConfigurationChanged;
        public event EventHandler CommitPendingActions;

        /// <summary>Set by SetModified; the host clears it when it saves.</summary>
        public bool Modified { get; set; }

        /// <summary>Network name of each configured LIN channel; index 0 is channel 1.</summary>
        public IList<string> LINChannels
        {
            get { return mLinNetworks.AsReadOnly(); }
        }

        public void SetModified()
        {
            Modified = true;
        }

        /// <summary>Configures one LIN channel per name (channel 1, 2, ...) and tells the components.</summary>
        public void SetLINChannels(params string[] networkNames)
        {
            mLinNetworks.Clear();
            mLinNetworks.AddRange(networkNames);
            ChannelConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        public int GetChannels(BusType busType)
        {
            return busType == BusType.LIN ? mLinNetworks.Count : 0;
        }

        /// <summary>Name of the network on the channel, or an empty string for a channel that is not configured.</summary>
        public string GetNetworkName(ApplicationChannel channel)
        {
            if (channel == null || channel.BusType != BusType.LIN
                || channel.ChannelNumber < 1 || channel.ChannelNumber > mLinNetworks.Count)
            {
                return string.Empty;
            }
            return mLinNetworks[(int)channel.ChannelNumber - 1] ?? string.Empty;
        }

        public void RaiseConfigurationOpened()
        {
            ConfigurationOpened?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseCommitPendingActions()
        {
            CommitPendingActions?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The host's options.</summary>
    public class HostOptions
    {
        private bool mHexadecimal;

        public event EventHandler OptionsChanged;

        public bool HexadecimalNumberDisplay
        {
            get { return mHexadecimal; }
            set
            {
                if (mHexadecimal == value)
                    return;
                mHexadecimal = value;
                OptionsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The host's measurement: start and stop call the registered clients, then raise Init or Exit.</summary>
    public class HostMeasurement
    {
        internal List<IMeasurementClient> Clients { get; } = new List<IMeasurementClient>();

        public event EventHandler Init;
        public event EventHandler Exit;

        public bool Running { get; private set; }

        public void Start()
        {
            if (Running)
                return;
            Running = true;
            foreach (IMeasurementClient client in Clients.ToArray())
                client.InitMeasurement();
            foreach (IMeasurementClient client in Clients.ToArray())
                client.StartMeasurement();
            Init?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            if (!Running)
                return;
            foreach (IMeasurementClient client in Clients.ToArray())
                client.StopMeasurement();
            foreach (IMeasurementClient client in Clients.ToArray())
                client.EndMeasurement();
            Running = false;
            Exit?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Makes the configured LIN frames and LIN events that a component registers with its hook.</summary>
    public class HostEventFactory
    {
        private readonly HostApplication mApplication;

        internal HostEventFactory(HostApplication application)
        {
            mApplication = application;
        }

        public IConfiguredEvent CreateLINConfiguredFrame(uint linId, uint channel)
        {
            return new ConfiguredLINFrame(mApplication, linId, channel);
        }

        public IConfiguredEvent CreateLINConfiguredEvent(int eventType, uint channel)
        {
            return new ConfiguredLINEvent(eventType, channel);
        }
    }

    /// <summary>The bus types; every spelling names the one LIN value.</summary>
    public enum BusType
    {
        LIN = 7,
        BusType_LIN = LIN,
        BusTypeLIN = LIN,
        bsLIN = LIN,
        bustypeLIN = LIN
    }

    /// <summary>Kinds of symbol; the two spellings of a message and of a sending node name one value each.</summary>
    public enum SymbolItemType
    {
        Message = 1,
        sitMsgAPI = Message,
        MessageSender = 2,
        Node = MessageSender,
        sitScriptSymInfo = 3
    }

    /// <summary>A symbol chosen in the symbol selection dialog or dragged from the host's symbol lists.</summary>
    [Serializable]
    public class SymbolSelectionItem
    {
        public BusType BusType { get; set; }
        public SymbolItemType ItemType { get; set; }
        public string Name { get; set; }
        public string MessageName { get; set; }
        public string NodeName { get; set; }
        public string DatabaseName { get; set; }
        public string NetworkName { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A channel of a bus as the application numbers it (from 1).</summary>
    public class ApplicationChannel
    {
        public const uint CHANNEL_WILDCARD = uint.MaxValue;

        public ApplicationChannel(uint channel, BusType busType)
        {
            ChannelNumber = channel;
            BusType = busType;
        }

        public uint ChannelNumber { get; }
        public BusType BusType { get; }
    }

    /// <summary>The highest channel numbers per bus.</summary>
    public static class BusChannelsMax
    {
        public const uint MaxLinNo = 64;
    }

    /// <summary>An event that a component configures for the host's checks.</summary>
    public interface IConfiguredEvent : IDisposable
    {
        /// <summary>The event's symbol in the database, or null when the database has none.</summary>
        SymbolSelectionItem GetSymbolicData();
    }

    /// <summary>The host's side of a runtime component: activation and release.</summary>
    public interface IRuntimeHook : IDisposable
    {
        bool Activated { get; set; }
        event EventHandler<IRuntimeHook.FunctionBlockActivatedChangedEventArgs> ActivatedChanged;

        public class FunctionBlockActivatedChangedEventArgs : EventArgs
        {
            public FunctionBlockActivatedChangedEventArgs(bool activated)
            {
                Activated = activated;
            }

            public bool Activated { get; }
        }
    }

    public interface IControlProvider
    {
        Control Control { get; }
    }

    public interface IRuntimeComponent
    {
        IRuntimeHook RuntimeHook { get; }
        bool Activate { set; }
        string ShortName { get; }
    }

    public interface IMeasurementClient
    {
        void InitMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void EndMeasurement();
    }

    public interface IMeasurementSetupBoxClient
    {
        bool HelpRequested();
        bool IsActivateAllowedWhileRunning { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequiredApplicationVersionAttribute : Attribute
    {
        public RequiredApplicationVersionAttribute(int version)
        {
            Version = version;
        }

        public int Version { get; }
    }

    /// <summary>Marks a method that the host may call from another thread.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ThreadSafeAttribute : Attribute
    {
    }
}
