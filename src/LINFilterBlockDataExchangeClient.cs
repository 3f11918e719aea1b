using System;
using System.Collections.Generic;

using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.DatabaseUtils;

namespace Vector.CANalyzer.LIN.FilterBlock
{
	/// <summary>
	/// This data exchange client maintains a static list of LIN symbolic data pointers
	/// received from aspects before.
	/// </summary>
	internal sealed class LINFilterBlockDataExchangeClient : IDataExchangeClient
	{
		private LINFilterBlockDataExchangeClient() { }

		/// <summary>
		/// Single shared instance, so symbols dropped through any aspect collect in one list.
		/// </summary>
		public static LINFilterBlockDataExchangeClient Instance
		{
			get
			{
				return Nested.instance;
			}
		}

		/// <summary>
		/// Retrieves the dropped LIN symbols.
		/// </summary>
		internal IList<SymbolSelectionItem> DropedSymbols
		{
			get
			{
				return mDropedSymbols;
			}
		}

		#region IDataExchangeClient Members

		/// <summary>
		/// Still needed due to interface. But we don't need to implement, yet.
		/// </summary>
		public void DataProcessingEnded()
		{
		}

		/// <summary>
		/// Clears member of all Symbolinfo
		/// </summary>
		public void DataProcessingStarting()
		{
			// Each processing run starts with an empty list, so symbols from an earlier run never
			// carry over.
			mDropedSymbols.Clear();
		}

		/// <summary>
		/// Still needed due to interface. But we don't need to implement, yet.
		/// </summary>
		/// <param name="controlData"></param>
		public void ProcessControlData(object controlData) { }

		/// <summary>
		/// Still needed due to interface. But we don't need to implement, yet.
		/// </summary>
		/// <param name="signalInfo"></param>
		/// <param name="controlData"></param>
		/// <param name="dataValues"></param>
		public void ProcessSignalInfo(ISignalInfo signalInfo, object controlData, IntPtr dataValues) { }

		/// <summary>
		/// Adds all LIN message, node and script Symbolinfo into the mDropedSymbols
		/// </summary>
		/// <param name="symbolicData"></param>
		/// <param name="controlData"></param>
		/// <param name="signalInfo"></param>
		/// <param name="dataValues"></param>
		public void ProcessSymbolicInfo(SymbolSelectionItem symbolicData, object controlData, ISignalInfo signalInfo, IntPtr dataValues)
		{
			// A null item is ignored rather than added to the list.
			if (symbolicData == null)
				return;

			// Only LIN message, node and script symbol items are kept; items of other buses or kinds
			// are ignored. Duplicates are added again, not merged.
			if ((symbolicData.BusType == BusType.bsLIN && symbolicData.ItemType == SymbolItemType.sitMsgAPI)||
				(symbolicData.BusType == BusType.bsLIN && symbolicData.ItemType == SymbolItemType.Node)||
				(symbolicData.BusType == BusType.bsLIN && symbolicData.ItemType == SymbolItemType.sitScriptSymInfo))
			{
				mDropedSymbols.Add(symbolicData);
			}
		}

		#endregion

		#region Private Members

		private List<SymbolSelectionItem> mDropedSymbols = new List<SymbolSelectionItem>();

		#endregion

		/// <summary>
		/// The nested class with a static constructor delays creating the instance until Instance
		/// is first read and keeps the type from being marked beforefieldinit.
		/// </summary>
		class Nested
		{
			static Nested() { }
			internal static readonly LINFilterBlockDataExchangeClient instance = new LINFilterBlockDataExchangeClient();
		}
	}
}
