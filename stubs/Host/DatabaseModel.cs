// Stand-in for the measurement host's database library: the LIN database model (database files,
// networks, master and slave nodes, frames with publishers and subscribers) held in memory and
// filled in code; node Tx/Rx frames are computed from the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Vector.CANalyzer.BasicTypes;
using Vector.CANalyzer.Database;

namespace Vector.COMdbLib
{
    /// <summary>LIN frame types; the lft* and LF_Type_* spellings name one value each.</summary>
    public enum LINFrameType
    {
        LF_Type_Unconditional = 0,
        LF_Type_EventTriggered = 1,
        LF_Type_Sporadic = 2,
        LF_Type_Diagnostic = 3,
        lftUnconditional = LF_Type_Unconditional,
        lftEventTriggered = LF_Type_EventTriggered,
        lftSporadic = LF_Type_Sporadic,
        lftDiagnostic = LF_Type_Diagnostic
    }

    public interface ILINBus
    {
        string Name { get; }
        LinBusDatabase Database { get; }
        LinFrameCollection LINFrames { get; }
    }

    public interface IDBNetwork
    {
        LinNodeCollection Nodes { get; }
    }

    public interface IFrameOrPDU
    {
        uint ID { get; }
    }

    public interface ILINFrame
    {
        uint ID { get; }
        LINFrameType FrameType { get; }
        bool IsDiagnostic { get; }
        LinNodeList TxNodes { get; }
        /// <summary>Length in bytes.</summary>
        int Size { get; }
    }

    public interface INode
    {
        string Name { get; }
        IEnumerable<IFrameOrPDU> TxFrameOrPDUs { get; }
        IEnumerable<IFrameOrPDU> RxFrameOrPDUs { get; }
    }

    public interface ILINMasterNode : INode
    {
        ILINBus LINBus { get; }
    }

    public interface ILINSlaveNode : INode
    {
        ILINBus LINBus { get; }
        /// <summary>The configured NAD (0 when the database has none).</summary>
        uint ConfiguredNAD { get; }
        IOptionalPropertyResult GetInitialNAD(ref uint value);
        IOptionalPropertyResult GetConfiguredNAD(ref uint value);
        IOptionalPropertyResult GetSupplierID(ref uint value);
        IOptionalPropertyResult GetFunctionID(ref uint value);
    }

    /// <summary>A database file (alias name and path) holding LIN networks.</summary>
    public class LinDatabaseFile : IDatabaseFile
    {
        private readonly List<LinNetwork> mNetworks = new List<LinNetwork>();

        internal LinDatabaseFile(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; }
        public string Path { get; }

        public IList<LinNetwork> Networks
        {
            get { return mNetworks.AsReadOnly(); }
        }

        public LinNetwork AddNetwork(string name)
        {
            LinNetwork network = new LinNetwork(this, name);
            mNetworks.Add(network);
            return network;
        }
    }

    /// <summary>A LIN network (bus): a master, slaves and frames.</summary>
    public class LinNetwork : ILINBus, IDBNetwork
    {
        private readonly List<LinNode> mNodes = new List<LinNode>();
        private readonly List<LinFrame> mFrames = new List<LinFrame>();

        internal LinNetwork(LinDatabaseFile file, string name)
        {
            File = file;
            Name = name;
        }

        public string Name { get; }
        public LinDatabaseFile File { get; }

        public IList<LinFrame> Frames
        {
            get { return mFrames.AsReadOnly(); }
        }

        public LinMasterNode Master
        {
            get { return mNodes.OfType<LinMasterNode>().FirstOrDefault(); }
        }

        public IEnumerable<LinSlaveNode> Slaves
        {
            get { return mNodes.OfType<LinSlaveNode>(); }
        }

        public LinBusDatabase Database
        {
            get { return new LinBusDatabase(this); }
        }

        public LinFrameCollection LINFrames
        {
            get { return new LinFrameCollection(mFrames); }
        }

        public LinNodeCollection Nodes
        {
            get { return new LinNodeCollection(mNodes); }
        }

        public LinMasterNode SetMaster(string name)
        {
            mNodes.RemoveAll(n => n is LinMasterNode);
            LinMasterNode master = new LinMasterNode(this, name);
            mNodes.Insert(0, master);
            return master;
        }

        /// <summary>Adds a slave; a null value means the database does not give that property.</summary>
        public LinSlaveNode AddSlave(string name, uint? initialNAD, uint? configuredNAD, uint? supplierID = null, uint? functionID = null)
        {
            LinSlaveNode slave = new LinSlaveNode(this, name, initialNAD, configuredNAD, supplierID, functionID);
            mNodes.Add(slave);
            return slave;
        }

        /// <summary>Adds a frame; give it publishers and subscribers with PublishedBy / SubscribedBy.</summary>
        public LinFrame AddFrame(uint id, string name, LINFrameType type, int length)
        {
            LinFrame frame = new LinFrame(id, name, type, length);
            mFrames.Add(frame);
            return frame;
        }

        internal LinFrame FindFrame(uint id)
        {
            return mFrames.FirstOrDefault(f => f.ID == id);
        }
    }

    /// <summary>The database that a bus was loaded from.</summary>
    public class LinBusDatabase
    {
        private readonly LinNetwork mNetwork;

        internal LinBusDatabase(LinNetwork network)
        {
            mNetwork = network;
        }

        public IDBNetwork DBNetwork
        {
            get { return mNetwork; }
        }

        /// <summary>The path of the database file.</summary>
        public string DatabaseFile
        {
            get { return mNetwork.File.Path; }
        }
    }

    public class LinFrame : ILINFrame, IFrameOrPDU
    {
        private readonly List<LinNode> mPublishers = new List<LinNode>();
        private readonly List<LinNode> mSubscribers = new List<LinNode>();

        internal LinFrame(uint id, string name, LINFrameType type, int length)
        {
            ID = id;
            Name = name;
            FrameType = type;
            Size = length;
        }

        public uint ID { get; }
        /// <summary>Settable so that a test or the example can rename the frame (then raise DatabaseChanged).</summary>
        public string Name { get; set; }
        public LINFrameType FrameType { get; set; }
        public int Size { get; set; }

        /// <summary>The master request (60) and slave response (61) frames, and frames typed diagnostic.</summary>
        public bool IsDiagnostic
        {
            get { return ID == 60 || ID == 61 || FrameType == LINFrameType.LF_Type_Diagnostic; }
        }

        public IList<LinNode> Publishers
        {
            get { return mPublishers.AsReadOnly(); }
        }

        public IList<LinNode> Subscribers
        {
            get { return mSubscribers.AsReadOnly(); }
        }

        public LinNodeList TxNodes
        {
            get { return new LinNodeList(mPublishers); }
        }

        public LinFrame PublishedBy(params LinNode[] nodes)
        {
            mPublishers.AddRange(nodes);
            return this;
        }

        public LinFrame SubscribedBy(params LinNode[] nodes)
        {
            mSubscribers.AddRange(nodes);
            return this;
        }
    }

    public abstract class LinNode : INode
    {
        internal LinNode(LinNetwork network, string name)
        {
            Network = network;
            Name = name;
        }

        public string Name { get; }
        public LinNetwork Network { get; }

        public ILINBus LINBus
        {
            get { return Network; }
        }

        /// <summary>The frames this node publishes.</summary>
        public IEnumerable<IFrameOrPDU> TxFrameOrPDUs
        {
            get { return Network.Frames.Where(f => f.Publishers.Contains(this)).ToList(); }
        }

        /// <summary>The frames this node subscribes to.</summary>
        public IEnumerable<IFrameOrPDU> RxFrameOrPDUs
        {
            get { return Network.Frames.Where(f => f.Subscribers.Contains(this)).ToList(); }
        }
    }

    public class LinMasterNode : LinNode, ILINMasterNode
    {
        internal LinMasterNode(LinNetwork network, string name)
            : base(network, name)
        {
        }
    }

    public class LinSlaveNode : LinNode, ILINSlaveNode
    {
        private readonly uint? mInitialNAD, mConfiguredNAD, mSupplierID, mFunctionID;

        internal LinSlaveNode(LinNetwork network, string name, uint? initialNAD, uint? configuredNAD, uint? supplierID, uint? functionID)
            : base(network, name)
        {
            mInitialNAD = initialNAD;
            mConfiguredNAD = configuredNAD;
            mSupplierID = supplierID;
            mFunctionID = functionID;
        }

        public uint ConfiguredNAD
        {
            get { return mConfiguredNAD ?? 0; }
        }

        public IOptionalPropertyResult GetInitialNAD(ref uint value)
        {
            return Read(mInitialNAD, ref value);
        }

        public IOptionalPropertyResult GetConfiguredNAD(ref uint value)
        {
            return Read(mConfiguredNAD, ref value);
        }

        public IOptionalPropertyResult GetSupplierID(ref uint value)
        {
            return Read(mSupplierID, ref value);
        }

        public IOptionalPropertyResult GetFunctionID(ref uint value)
        {
            return Read(mFunctionID, ref value);
        }

        private static IOptionalPropertyResult Read(uint? property, ref uint value)
        {
            if (property.HasValue)
                value = property.Value;
            return new OptionalPropertyResult(property.HasValue);
        }
    }

    internal sealed class OptionalPropertyResult : IOptionalPropertyResult
    {
        internal OptionalPropertyResult(bool ok)
        {
            PropertyOK = ok;
        }

        public bool PropertyOK { get; }
    }

    public class LinFrameCollection : IEnumerable<ILINFrame>
    {
        private readonly List<LinFrame> mFrames;

        internal LinFrameCollection(List<LinFrame> frames)
        {
            mFrames = frames;
        }

        public ILINFrame GetLINFrameByName(string name)
        {
            return mFrames.FirstOrDefault(f => f.Name == name);
        }

        public ILINFrame GetLINFrameByID(uint id)
        {
            return mFrames.FirstOrDefault(f => f.ID == id);
        }

        public IEnumerator<ILINFrame> GetEnumerator()
        {
            return mFrames.Cast<ILINFrame>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class LinNodeCollection : IEnumerable<INode>
    {
        private readonly List<LinNode> mNodes;

        internal LinNodeCollection(List<LinNode> nodes)
        {
            mNodes = nodes;
        }

        public INode GetNodeByName(string name)
        {
            return mNodes.FirstOrDefault(n => n.Name == name);
        }

        public IEnumerator<INode> GetEnumerator()
        {
            return mNodes.Cast<INode>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The nodes that publish a frame; read with Count and get_Node(index).</summary>
    public class LinNodeList
    {
        private readonly List<LinNode> mNodes;

        internal LinNodeList(List<LinNode> nodes)
        {
            mNodes = nodes;
        }

        public int Count
        {
            get { return mNodes.Count; }
        }

        /// <summary>The node at the index, or null outside the list.</summary>
        public INode get_Node(int index)
        {
            return index >= 0 && index < mNodes.Count ? mNodes[index] : null;
        }
    }
}

namespace COMdbLib
{
    /// <summary>Kinds of symbol that the symbol selection dialog offers.</summary>
    [Flags]
    public enum SymbolTypes
    {
        SymbolTypeMessage = 1,
        SymbolTypeSender = 2
    }

    /// <summary>Buses whose symbols the symbol selection dialog shows.</summary>
    [Flags]
    public enum BusTypes
    {
        BusTypeLIN = 4
    }
}
