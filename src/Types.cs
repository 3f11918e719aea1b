using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Vector.CANalyzer.Serialization;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// The numeric values may be persisted through serialized configurations, so existing numbers
    /// must not be reassigned.
    /// </summary>
    internal enum ControlType
    {
        FrameControl = 0,
        ECUControl = 1,
        ServiceEventControl = 2
    }

    /// <summary>
    /// PassFilter lets only the listed items through; BlockFilter removes them.
    /// </summary>
    internal enum OperationMode
    {
        PassFilter = 0,
        BlockFilter = 1,
    }

    internal enum FrameType
    {
        Invalid = 0,
        Unconditional = 1,
        EventTriggered = 2,
        Diagnostic = 3
    }

    internal enum DirectionType
    {
        Tx = 0,
        Rx = 1,
        /// <summary>
        /// The member name is used as it stands, so renaming it would change any text produced by
        /// ToString or by persistence.
        /// </summary>
        Uknown = 2
    }

    internal enum CommandMenuType
    {
        ContextMenu = 0,
        ToolBarMenu = 1
    }

    internal enum CommandMenuGroup
    {
        View = 0,
        Edit = 1
    }

    /// <summary>
    /// Three states rather than a bool. Ignored is a separate value from Disabled for event
    /// filters, which expose it through ActivationFlagPresenter.
    /// </summary>
    internal enum ActivationFlag
    {
        Disabled = 0,
        Enabled = 1,
        Ignored = 2
    }

    /// <summary>
    /// Yes is 0 and No is 1, so a cast to bool or int comparison reads the opposite of intuition.
    /// </summary>
    internal enum eBoolType
    {
        Yes = 0,
        No = 1
    }

    internal enum eLINEventFilterType
    {
        ReceiveError = 0,
        SyncError = 1,
        LongDominantSignal = 2,
        SpikeEvent = 3,
        WakeUpSignal = 4,
        SleepCommand = 5,
        ChangeScheduleTable = 6,
        DisturbanceEvent = 7,
        /// <summary>
        /// TypeCount is a count sentinel, not a real event type. It must stay last and equal the
        /// number of members before it.
        /// </summary>
        TypeCount = 8
    }

    interface IMenuItemBuilder
    {
        System.Windows.Forms.ToolStripItem CreateMenuItem();
    }

    /// <summary>
    /// Every command that can be applied on the filter entries in the 3 gridviews - events, frame and ecu.
    /// </summary>
    interface ICommand
    {
        /// <summary>
        /// Applies the command on the filter entries in the gridview
        /// </summary>
        void Execute(object sender, EventArgs e);
        /// <summary>
        /// Enables or disables acccess to the command
        /// </summary>
        bool Enabled { get; }
    }

    /// <summary>
    /// Every graphical or logical menu command must implement this interface. It provides the infrastructure for
    /// uniformly handling the UI presentation of all menu commands.
    /// </summary>
    interface IMenuCommand : ICommand
    {
        /// <summary>
        /// Gets the command's name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Factory method to create a Menu-Item-Builder (used normally before initializing a menu - toolbar or context)
        /// </summary>
        IMenuItemBuilder CreateMenuItemBuilder();
    }

    /// <summary>
    /// Serializable so a view's settings can be stored and restored. Type tells which view the
    /// configuration belongs to.
    /// </summary>
    interface IControlConfiguration : ISerializable
    {
        ControlType Type
        {
            get;
        }
    }

    /// <summary>
    /// This class represents a basic filter for all types - LIN Event, Frame and ECU Filter. Every filter
    /// will have this interface, which sets few basic commands. Any other commands is implemented by extension
    /// of this interface.
    /// </summary>
    interface IConfiguredFilter : ISerializable
    {
        /// <summary>
        /// Method to enable filter processing. If an item is enabled, then the communication
        /// filter driver will evaluate the block in the context of processing LIN messages.
        /// </summary>
        void Enable();

        /// <summary>
        /// Method to disable filter (by ignoring it from configuration).
        /// </summary>
        void Disable();

        /// <summary>
        /// Method to Destroy underlying CANoe COM Object
        /// </summary>
        void Destroy();
    }

    /// <summary>
    /// Frame entries carry both a numeric LIN id and its string form. Both are settable, so
    /// implementations must keep them consistent.
    /// </summary>
    interface IConfiguredFrameFilter : IConfiguredFilter, ISerializable, IConfiguredLINFilter
    {
        /// <summary>
        /// Enable or disable this Message Filter item in block evaluation
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Name of the Frame.
        /// </summary>
        string Name { get; }
        uint Channel { get; set; }
        string Direction { get; set; }
        string Publisher { get; }
        bool ValidFrame { get; set; }
        bool NoResponse { get; set; }
        bool CsError { get; set; }
        bool IllegalResponse { get; set; }

        uint LINFrameID { get; set; }
        string LINFrameIDString { get; set; }
        FrameType FrameType { get; }
        List<IFilterProperty> GetProperties();
        IConfiguredFrameFilter Clone();
        IConfiguredEvent ConfigEvent
        {
            get;
        }
    }

    interface IConfiguredECUFilter : IConfiguredLINFilter, IConfiguredFilter, ISerializable
    {
        bool Enabled { get; set; }
        string Name { get; }
        string NodeAddress { get; }
        string CANoeDirection { get; set; }
        string DBName { get; }
        uint Channel { get; set; }
        /// <summary>
        /// False when the node's database link is gone; the lost-connection string is meant for
        /// that case.
        /// </summary>
        bool DBConnectionExists { get; set; }
        string Direction { get; set; }
        bool ValidFrame { get; set; }
        bool NoResponse { get; set; }
        bool CsError { get; set; }
        bool IllegalResponse { get; set; }
        List<IFilterProperty> GetProperties();
        IConfiguredECUFilter Clone();
    }

    interface IConfiguredLINEventFilter : IConfiguredFilter, ISerializable, IConfiguredLINFilter
    {
        /// <summary>
        /// Enable or disable this Event Filter item in block evaluation
        /// </summary>
        ActivationFlagPresenter Enabled { get; set; }

        string Name { get; }

        eLINEventFilterType LINEventType { get; }
    }

    /// <summary>
    /// This interface represents a filter view. It should be implemented by all filters - LIN Events, Frame
    /// and ECU filter to append the filter to a filter block when clicked on "Move to filterblock" or "Move to filterpass"
    /// </summary>
    interface IFilterControlView
    {
        ControlType Type { get; }
        string DisplayText { get; }
        /// <summary>
        /// Appends into the caller's list rather than returning a new one. Utils relies on an empty
        /// list meaning no menu should be shown.
        /// </summary>
        bool GetCommands(List<IMenuCommand> commands, CommandMenuType menuType, CommandMenuGroup menuGroup);
        List<IConfiguredFilter> GetItems();
        List<IConfiguredFilter> GetSelectedItems();
        int ImageIndex { get; }

        /// <summary>
        /// Group index mirrors the grouping menu choices, which are none or by channel.
        /// </summary>
        void SetGroupIndex(int index);
        int GetGroupIndex();
        string GetOverviewText();
        void OnControlC();
        void OnControlV();
        void OnDelete();

        void PostEditors();
    }

    interface ILINFilterBlock
    {
        event EventHandler PostEditor;
        ComponentConfiguration Configuration
        {
            get;
        }
    }

    /// <summary>
    /// This interface represents the properties that are implemented by each Filter-Type. These properties
    /// are editable (except the ReadOnly property) in LIN Filter Block. The properties are used by the PropertyGrid Control to display them
    /// in string format
    /// </summary>
    interface IFilterProperty
    {
        string Name { get; }
        string DisplayName { get; }
        string Value { get; set; }
        string Group { get; }
        bool ReadOnly { get; }
    }

    /// <summary>
    /// UpdateData refreshes the entry from its backing object. Bind2Model attaches it to the shared
    /// filter model and should come before any update that relies on that model.
    /// </summary>
    interface IConfiguredLINFilter
    {
        void UpdateData();
        void Bind2Model(FilterModel m);
     }
}
