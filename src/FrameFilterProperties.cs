//-------------------------------------------------------------------
// @brief
//
//   class FrameFilterProperty: implements the class for handling properties in the filter block Dialog
//
//-------------------------------------------------------------------


using System;




namespace Vector.CANalyzer.LIN.FilterBlock
{
    using Vector.CANalyzer.DatabaseUtils;
    using Vector.COMdbLib;
    using Vector.CANalyzer.LIN.FilterBlock.Strings;

    #region frame properties

    /// <summary>
    /// Base for the frame filter's property rows. Every instance starts read-only, and editable
    /// subclasses clear mReadOnly in their own constructor, which runs after this one. Subclasses
    /// that override only the Value getter inherit the setter below, which discards assignments.
    /// </summary>
    internal abstract class FrameFilterProperty : FilterProperty
    {
        /// <summary>
        /// The frame filter whose settings the subclasses read and write.
        /// </summary>
        protected IConfiguredFrameFilter mOwner;
        /// <summary>
        /// Supplies the number display option and the database used by the subclasses.
        /// </summary>
        protected readonly Vector.CANalyzer.IApplication mApp;
        protected FrameFilterProperty( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication myApp )
        {
            mOwner = owner;
            mReadOnly = true;

            mApp = myApp;
        }

        /// <summary>
        /// A fixed, non-empty name, so the gray text in DrawFilterPropertyCell for these rows
        /// depends only on ReadOnly.
        /// </summary>
        public override string Name
        {
            get { return "display my property"; }
        }

        public override string Value
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }
    }

    // property: LIN-ID
    internal class FrameFilterPropertyID : FrameFilterProperty
    {
        public FrameFilterPropertyID( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PROP_NAME_ID;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                // A null ID string is shown as empty text.
                if (mOwner.LINFrameIDString == null)
                    return String.Empty;
                else
                    return mOwner.LINFrameIDString;
            }
            set
            {
                // The text is read as hex or decimal according to the application's display
                // option. Only a non-negative result is stored; otherwise the ID stays as it was.
                int numberValue = Helper.GetHexDecNumberFromText( value, mApp.Options.HexadecimalNumberDisplay );
                if( numberValue >= 0 )
                    mOwner.LINFrameID = (uint)numberValue;
            }
        }
    }

    // property: filter is enabled / disabled
    internal class FrameFilterPropertyEnabled : FrameFilterProperty
    {
        public FrameFilterPropertyEnabled( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PROP_NAME_ENABLED;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                // Shows the yes or no text from the string table.
                if( mOwner.Enabled == false )
                    return LFBStrings.TEXT_PROP_NO;
                else
                    return LFBStrings.TEXT_PROP_YES;
            }
            set
            {
                // This is an ordinal, case-sensitive comparison. Any text other than exactly
                // TEXT_PROP_YES, empty text included, disables the filter.
                mOwner.Enabled = (value == LFBStrings.TEXT_PROP_YES);
            }
        }
    }

    // property: channel
    internal class FrameFilterPropertyChannel : FrameFilterProperty
    {
        public FrameFilterPropertyChannel( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PROP_NAME_CHANNEL;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                return mOwner.Channel.ToString();
            }
            set
            {
                UInt32 channel = 0;
                // The text must parse as an unsigned integer in invariant culture, where
                // NumberStyles.Integer allows surrounding white space and a leading plus sign. It
                // must also lie from 1 to BusChannelsMax.MaxLinNo, so "0", "-1" or "abc" leave the
                // channel unchanged. Example: " 2 " sets channel 2 when MaxLinNo is at least 2.
                if( (UInt32.TryParse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out channel ) == true ) &&
                    (channel <= BusChannelsMax.MaxLinNo) &&
                    (channel > 0) )
                {
                    mOwner.Channel = channel;
                }
            }
        }
    }

    // property: database
    internal class FrameFilterPropertyDatabase : FrameFilterProperty
    {
        /// <summary>
        /// Shows the database name. The row keeps the base read-only flag, and assignments reach
        /// the inherited setter, which discards them.
        /// </summary>
        public FrameFilterPropertyDatabase( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PROP_NAME_DATABASE;
            mGroup = LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        public override string Value
        {
            get
            {
                // Without symbolic data the row shows empty text.
                if( mOwner.ConfigEvent.GetSymbolicData() == null )
                    return "";
                else
                    return mOwner.ConfigEvent.GetSymbolicData().DatabaseName;
            }
        }
    }

    // property: frame name
    internal class FrameFilterPropertyName : FrameFilterProperty
    {
        public FrameFilterPropertyName( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_FRAME_NAME;
            mGroup = LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        public override string Value
        {
            get
            {
                if( mOwner.ConfigEvent.GetSymbolicData() == null )
                    return "";
                else
                    return mOwner.ConfigEvent.GetSymbolicData().Name;
            }
        }
    }

    // property: publisher
    internal class FramePropertyPublisher : FrameFilterProperty
    {
        public FramePropertyPublisher( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PUBLISHER;
            mGroup = LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        public override string Value
        {
            get
            {
                // The publisher text is shown as the filter holds it; the row stays read-only.
                return mOwner.Publisher;
            }
        }
    }

    // property: frame length
    internal class FramePropertyLength : FrameFilterProperty
    {
        public FramePropertyLength( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_FRAME_LENGTH;
            mGroup = LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        public override string Value
        {
            get
            {
                // The database lookup is only tried when the filter has symbolic data.
                if( mOwner.ConfigEvent.GetSymbolicData() == null )
                    return "";
                else
                    return GetFrameLength( mOwner.LINFrameID, mOwner.Channel );
            }
        }

        /// <summary>
        /// Finds the LIN network mapped to the channel in the application database and returns the
        /// size of the frame with this ID as text. The DBLibManager is disposed on both exits, and
        /// a channel without a LIN network gives empty text.
        /// </summary>
        private string GetFrameLength( uint linFrameID, uint channel )
        {
            DBLibManager libManager = new DBLibManager(mApp.Database);
            ILINBus linBus = libManager.GetLINNetworkForChannel((UInt16)channel);
            if (linBus == null)
            {
                libManager.Dispose();
                return "";
            }

            // The frame is looked up by ID in that network's frame list.
            ILINFrame linFrame = linBus.LINFrames.GetLINFrameByID(linFrameID);
            libManager.Dispose();
            return linFrame.Size.ToString();
        }
    }

    // property: frame type
    internal class FramePropertyFrameType : FrameFilterProperty
    {
        public FramePropertyFrameType( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_FRAME_TYPE;
            mGroup = LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        public override string Value
        {
            get
            {
                if( mOwner.ConfigEvent.GetSymbolicData() == null )
                    return "";
                else
                    return GetFrameType( mOwner.LINFrameID, mOwner.Channel );
            }
        }

        /// <summary>
        /// Does the same lookup as GetFrameLength but maps the frame type to a fixed English name.
        /// </summary>
        private string GetFrameType( uint linFrameID, uint channel )
        {
            DBLibManager libManager = new DBLibManager( mApp.Database );
            ILINBus linBus = libManager.GetLINNetworkForChannel( (UInt16)channel );
            if( linBus == null )
            {
                libManager.Dispose();
                return "";
            }
            
            ILINFrame linFrame = linBus.LINFrames.GetLINFrameByID( linFrameID );
            libManager.Dispose();
            // Frame types other than event-triggered, sporadic and unconditional give empty text.
            switch( linFrame.FrameType )
            {
                case LINFrameType.LF_Type_EventTriggered:
                    return "EventTriggered";
                case LINFrameType.LF_Type_Sporadic:
                    return "Sporadic";
                case LINFrameType.LF_Type_Unconditional:
                    return "Unconditional";
                default:
                    return "";
            }
        }
    }

    // property: valid frame filter
    internal class FramePropertyValidFrame : FrameFilterProperty
    {
        /// <summary>
        /// Editable yes/no row for the ValidFrame flag, converted through BoolType in both
        /// directions.
        /// </summary>
        public FramePropertyValidFrame( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_PROP_VALID_FRAME;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                // BoolType supplies the displayed yes/no text for the flag.
                BoolType pBoolType = new BoolType( mOwner.ValidFrame ? eBoolType.Yes : eBoolType.No );
                return pBoolType.ToString();
            }
            set
            {
                // Parsing starts from No, and only a parsed value of Yes sets the flag; any other
                // outcome clears it.
                BoolType pBoolType = new BoolType( eBoolType.No );
                pBoolType.InitFromString( value );

                if( pBoolType.BoolTypeValue == eBoolType.Yes )
                    mOwner.ValidFrame = true;
                else
                    mOwner.ValidFrame = false;
            }
        }
    }

    // property: no response filter
    internal class FramePropertyNoResponse : FrameFilterProperty
    {
        /// <summary>
        /// Uses the same BoolType round trip as FramePropertyValidFrame, for the NoResponse flag.
        /// </summary>
        public FramePropertyNoResponse( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_NO_RESPONSE;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                BoolType pBoolType = new BoolType( mOwner.NoResponse ? eBoolType.Yes : eBoolType.No );
                return pBoolType.ToString();
            }
            set
            {
                BoolType pBoolType = new BoolType( eBoolType.No );
                pBoolType.InitFromString( value );

                // Any parsed value other than Yes clears NoResponse.
                if( pBoolType.BoolTypeValue == eBoolType.Yes )
                    mOwner.NoResponse = true;
                else
                    mOwner.NoResponse = false;
            }
        }
    }

    // property: checksum error filter
    internal class FramePropertyCSError : FrameFilterProperty
    {
        /// <summary>
        /// Uses the same BoolType round trip for the CsError flag, editable like the other event
        /// rows.
        /// </summary>
        public FramePropertyCSError( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_CS_ERROR;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                BoolType pBoolType = new BoolType( mOwner.CsError ? eBoolType.Yes : eBoolType.No );
                return pBoolType.ToString();
            }
            set
            {
                BoolType pBoolType = new BoolType( eBoolType.No );
                pBoolType.InitFromString( value );

                // Any parsed value other than Yes clears CsError.
                if( pBoolType.BoolTypeValue == eBoolType.Yes )
                    mOwner.CsError = true;
                else
                    mOwner.CsError = false;
            }
        }
    }

    // property: illegal response filter
    internal class FramePropertyIllegalResponse : FrameFilterProperty
    {
        /// <summary>
        /// Uses the same BoolType round trip for the IllegalResponse flag.
        /// </summary>
        public FramePropertyIllegalResponse( IConfiguredFrameFilter owner, Vector.CANalyzer.IApplication app )
            : base( owner, app )
        {
            mDisplayName = LFBStrings.TEXT_ILLEGAL_RESPONSE;
            mGroup = LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = false;
        }

        public override string Value
        {
            get
            {
                BoolType pBoolType = new BoolType( mOwner.IllegalResponse ? eBoolType.Yes : eBoolType.No );
                return pBoolType.ToString();
            }
            set
            {
                BoolType pBoolType = new BoolType( eBoolType.No );
                pBoolType.InitFromString( value );

                // Any parsed value other than Yes clears IllegalResponse.
                if( pBoolType.BoolTypeValue == eBoolType.Yes )
                    mOwner.IllegalResponse = true;
                else
                    mOwner.IllegalResponse = false;
            }
        }
    }

    #endregion
}
