// Stand-in for the measurement host's data exchange (dragging symbols onto a component) and for
// the small host namespaces the filter block imports: basic types, checks, aspects, LIN library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Vector.CANalyzer.DataExchange
{
    /// <summary>Receives the symbols of a drop.</summary>
    public interface IDataExchangeClient
    {
        void DataProcessingStarting();
        void ProcessControlData(object controlData);
        void ProcessSignalInfo(ISignalInfo signalInfo, object controlData, IntPtr dataValues);
        void ProcessSymbolicInfo(SymbolSelectionItem symbolicData, object controlData, ISignalInfo signalInfo, IntPtr dataValues);
        void DataProcessingEnded();
    }

    public interface ISignalInfo
    {
    }

    /// <summary>Transfer formats of dragged host data.</summary>
    public static class TransferFormat
    {
        public const int LIST = 1;
    }

    /// <summary>Host drag data: a list of symbols stored under the format name of SymbolSelectionItem[].</summary>
    public static class DragAndDrop
    {
        private static readonly string SymbolListFormat = typeof(SymbolSelectionItem[]).FullName;

        /// <summary>The data object that the host's symbol lists start a drag with.</summary>
        public static DataObject CreateDataObject(IEnumerable<SymbolSelectionItem> symbols)
        {
            DataObject data = new DataObject();
            data.SetData(SymbolListFormat, symbols.ToArray());
            return data;
        }

        /// <summary>TransferFormat.LIST for a symbol list, -1 for anything else.</summary>
        public static int ExtractTransferFormat(IDataObject data)
        {
            return GetSymbols(data) != null ? TransferFormat.LIST : -1;
        }

        /// <summary>Hands each dragged symbol to the client, between DataProcessingStarting and DataProcessingEnded.</summary>
        public static void Drop(IDataObject data, IDataExchangeClient client)
        {
            client.DataProcessingStarting();
            foreach (SymbolSelectionItem symbol in GetSymbols(data) ?? new SymbolSelectionItem[0])
                client.ProcessSymbolicInfo(symbol, null, null, IntPtr.Zero);
            client.DataProcessingEnded();
        }

        private static SymbolSelectionItem[] GetSymbols(IDataObject data)
        {
            if (data == null || !data.GetDataPresent(SymbolListFormat))
                return null;
            return data.GetData(SymbolListFormat) as SymbolSelectionItem[];
        }
    }
}

namespace Vector.CANalyzer.BasicTypes
{
    /// <summary>Tells whether an optional database property is present.</summary>
    public interface IOptionalPropertyResult
    {
        bool PropertyOK { get; }
    }
}

namespace Vector.CANalyzer.Checks
{
    /// <summary>The LIN bus events that the host's checks know, numbered 0..7.</summary>
    public enum eLINConfiguredEventType
    {
        lceReceiveError = 0,
        lceSyncError = 1,
        lceLongDominantSignal = 2,
        lceSpikeEvent = 3,
        lceWakeUpSignal = 4,
        lceSleepCommand = 5,
        lceSheduleChange = 6,
        lceDisturbanceEvent = 7
    }
}

namespace Vector.CANalyzer.Aspects
{
    /// <summary>Present so that the namespace the filter block imports exists; nothing of it is used.</summary>
    public static class AspectsInfo
    {
    }
}

namespace Vector.CANalyzer.LIN.Library
{
    /// <summary>Present so that the namespace the filter block imports exists; nothing of it is used.</summary>
    public static class LINLibraryInfo
    {
    }
}

namespace Vector.CANalyzer.LIN.DataExchange
{
    /// <summary>Present so that the namespace the filter block imports exists; nothing of it is used.</summary>
    public static class LINDataExchangeInfo
    {
    }
}
