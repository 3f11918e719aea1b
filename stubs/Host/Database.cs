// Stand-in for the measurement host's database access: the application's database files, their
// change notification, and the database manager's look-ups by name, network and LIN channel,
// all computed from the in-memory model and the configured LIN channels.
using System;
using System.Collections.Generic;
using System.Linq;
using Vector.CANalyzer.Database;
using Vector.COMdbLib;

namespace Vector.CANalyzer.Database
{
    public delegate void DatabaseChangedEventHandler();

    public interface IDatabaseFile
    {
        /// <summary>The database's alias name in the configuration.</summary>
        string Name { get; }
        string Path { get; }
    }
}

namespace Vector.CANalyzer
{
    /// <summary>The application's databases. Change the model, then call RaiseDatabaseChanged as the host does.</summary>
    public class HostDatabase
    {
        private readonly HostApplication mApplication;
        private readonly List<LinDatabaseFile> mFiles = new List<LinDatabaseFile>();

        internal HostDatabase(HostApplication application)
        {
            mApplication = application;
        }

        public event DatabaseChangedEventHandler DatabaseChanged;

        public IList<LinDatabaseFile> Files
        {
            get { return mFiles.AsReadOnly(); }
        }

        public LinDatabaseFile AddDatabaseFile(string name, string path)
        {
            LinDatabaseFile file = new LinDatabaseFile(name, path);
            mFiles.Add(file);
            return file;
        }

        public IList<IDatabaseFile> GetDatabaseFiles()
        {
            return mFiles.Cast<IDatabaseFile>().ToList();
        }

        public void RaiseDatabaseChanged()
        {
            DatabaseChanged?.Invoke();
        }

        internal IEnumerable<LinNetwork> Networks
        {
            get { return mFiles.SelectMany(f => f.Networks); }
        }

        /// <summary>The network that the configuration assigns to the LIN channel, or null.</summary>
        internal LinNetwork FindNetworkForChannel(uint channel)
        {
            string name = mApplication.Configuration.GetNetworkName(new ApplicationChannel(channel, BusType.LIN));
            return name.Length == 0 ? null : Networks.FirstOrDefault(n => n.Name == name);
        }

        /// <summary>The configured LIN channels that carry one of the networks.</summary>
        internal List<uint> ChannelsOf(IEnumerable<LinNetwork> networks)
        {
            HostConfiguration configuration = mApplication.Configuration;
            List<uint> channels = new List<uint>();
            for (uint channel = 1; channel <= configuration.GetChannels(BusType.LIN); channel++)
            {
                string name = configuration.GetNetworkName(new ApplicationChannel(channel, BusType.LIN));
                if (networks.Any(n => n.Name == name))
                    channels.Add(channel);
            }
            return channels;
        }
    }
}

namespace Vector.CANalyzer.DatabaseUtils
{
    /// <summary>Look-ups in the application's databases; null where nothing matches.</summary>
    public class DBLibManager : IDisposable
    {
        private readonly HostDatabase mDatabase;

        public DBLibManager(HostDatabase database)
        {
            mDatabase = database;
        }

        /// <summary>Channels of the database with that alias name.</summary>
        public AppChannelMapping GetAppChannelMapping(string databaseName)
        {
            LinDatabaseFile file = mDatabase.Files.FirstOrDefault(f => f.Name == databaseName);
            return new AppChannelMapping(file == null ? new List<uint>() : mDatabase.ChannelsOf(file.Networks));
        }

        public AppChannelMapping GetAppChannelMapping(IDBNetwork network)
        {
            return new AppChannelMapping(mDatabase.ChannelsOf(new[] { (LinNetwork)network }));
        }

        public ILINBus GetLINNetworkForChannel(ushort channel)
        {
            return mDatabase.FindNetworkForChannel(channel);
        }

        /// <summary>The network of the database with that alias name (or the network of that name).</summary>
        public IDBNetwork GetNetwork(string aliasName)
        {
            LinDatabaseFile file = mDatabase.Files.FirstOrDefault(f => f.Name == aliasName);
            if (file != null)
                return file.Networks.FirstOrDefault();
            return mDatabase.Networks.FirstOrDefault(n => n.Name == aliasName);
        }

        public IList<ILINBus> GetAllLINBuses()
        {
            return mDatabase.Networks.Cast<ILINBus>().ToList();
        }

        /// <summary>The alias name under which GetNetwork finds the network: its database's name.</summary>
        public string GetNetworkName(IDBNetwork network)
        {
            LinNetwork linNetwork = network as LinNetwork;
            return linNetwork == null ? null : linNetwork.File.Name;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The configured channels of a database or network.</summary>
    public class AppChannelMapping
    {
        private readonly IList<uint> mChannels;

        internal AppChannelMapping(IList<uint> channels)
        {
            mChannels = channels;
        }

        public bool IsSingleChannel()
        {
            return mChannels.Count == 1;
        }

        /// <summary>The single channel, else the wildcard channel.</summary>
        public ApplicationChannel ConvertToAppChannel()
        {
            return new ApplicationChannel(IsSingleChannel() ? mChannels[0] : ApplicationChannel.CHANNEL_WILDCARD, BusType.LIN);
        }
    }
}
