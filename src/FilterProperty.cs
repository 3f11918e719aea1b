/*
 * Adapts single fields of a configured ECU filter to a uniform string-valued property with a
 * display name, a group and a read-only flag. FilterProperty supplies the defaults: read-only, an
 * empty value and a setter that discards input. Each ECUFilterProperty subclass wraps one field of
 * its owner. The network-group ones only read, while the event-group ones convert between text and
 * the owner's value and are writable only when the owner has a database connection.
 */
using System;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal abstract class FilterProperty : IFilterProperty
    {
        #region protected (Fields and Properties)

        /// <summary>
        /// Display name and group stay null unless a subclass constructor assigns them.
        /// </summary>
        protected string mDisplayName;
        protected string mGroup;
        protected bool mReadOnly;

        #endregion

        #region public (Constructors and Methods)

        /// <summary>
        /// Every property starts read-only; only the event-group subclasses below may clear the
        /// flag, depending on their owner's database connection.
        /// </summary>
        protected FilterProperty()
        {
            mReadOnly = true;
        }

        #endregion

        #region public (IFilterProperty interface)

        public abstract string Name { get; }

        public virtual string DisplayName
        {
            get { return mDisplayName; }
        }

        /// <summary>
        /// The default getter returns an empty string and the setter ignores its input, so an
        /// override that defines only a getter still drops writes.
        /// </summary>
        public virtual string Value
        {
            get { return String.Empty; }
            set { }
        }

        public virtual string Group
        {
            get { return mGroup; }
        }

        public virtual bool ReadOnly
        {
            get { return mReadOnly; }
        }

        #endregion
    }

    internal abstract class ECUFilterProperty : FilterProperty
    {
        #region protected (Fields and Properties)

        protected IConfiguredECUFilter mOwner;
        private string mName = String.Empty;

        #endregion

        #region public (Constructors and Methods)

        /// <summary>
        /// Name is the runtime type's full name, for example
        /// Vector.CANalyzer.LIN.FilterBlock.ECUFilterPropertyChannel, so each subclass gets a
        /// distinct key without setting one.
        /// </summary>
        protected ECUFilterProperty()
        {
            mName = GetType().ToString();
        }

        /// <summary>
        /// The owner must not be null: every subclass's Value reads it, and the event-group
        /// constructors read it as well.
        /// </summary>
        protected ECUFilterProperty(IConfiguredECUFilter owner)
            : this()
        {
            mOwner = owner;
        }

        #endregion

        #region public (IFilterProperty interface)

        public override string Name
        {
            get { return mName; }
        }

        public override string Value
        {
            get { return String.Empty; }
            set { }
        }

        #endregion
    }

    /// <summary>
    /// Network-group properties like this one keep the default read-only flag and override only the
    /// getter, so writes reach the inherited setter and are dropped. A null value from the owner
    /// shows as an empty string.
    /// </summary>
    internal class ECUFilterPropertyDatabase : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyDatabase(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_DATABASE;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        #endregion

        #region public (IFilterProperty interface)

        public override string Value
        {
            get { return ( mOwner.DBName ?? "" ); } 
        }

        #endregion
    }

    internal class ECUFilterPropertyNodeName : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyNodeName(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_NODE_NAME;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        #endregion

        #region public (IFilterProperty interface)

        public override string Value
        {
            get { return ( mOwner.Name ?? "" ); } 
        }

        #endregion
    }

    internal class ECUFilterPropertyNodeAddress : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyNodeAddress(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_NODE_ADDRESS;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_NETWORK;
        }

        #endregion

        #region public (IFilterProperty interface)

        public override string Value
        {
            get { return ( mOwner.NodeAddress ?? "" ); } 
        }

        #endregion
    }

    internal class ECUFilterPropertyEnabled : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyEnabled(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_ENABLED;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            // Event-group properties are editable only when the owner has a database connection.
            // The flag is taken once here, so a later change of the connection does not change it.
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// The comparison is exact and case-sensitive: only the localized yes string sets Enabled,
        /// and anything else clears it.
        /// </summary>
        public override string Value
        {
            get { return ( mOwner.Enabled ) ? Strings.LFBStrings.TEXT_PROP_YES : Strings.LFBStrings.TEXT_PROP_NO; }
            set { mOwner.Enabled = ( value == Strings.LFBStrings.TEXT_PROP_YES ); }
        }

        #endregion
    }

    internal class ECUFilterPropertyChannel : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyChannel(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_CHANNEL;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// Reads show the channel number. Writes parse an invariant-culture integer and keep it
        /// only if it lies from 1 to BusChannelsMax.MaxLinNo, ignoring other input without error.
        /// </summary>
        public override string Value
        {
            get { return ( mOwner.Channel.ToString() ); }
            set
            {
                uint channel;
                // Example: "2" sets channel 2 when MaxLinNo is at least 2, and " 3 " parses to 3
                // because NumberStyles.Integer allows surrounding white space. "0", "-1" and "abc"
                // leave the channel unchanged.
                if ( ( uint.TryParse( value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out channel ) == true ) && ( channel <= BusChannelsMax.MaxLinNo ) && ( channel > 0 ) )
                {
                    mOwner.Channel = channel;
                }
            }
        }

        #endregion
    }

    internal class ECUFilterPropertyDirection : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUFilterPropertyDirection(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_NAME_DIRECTION;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// The text goes to the owner as is and is read back through the Direction value's
        /// ToString; no check happens here.
        /// </summary>
        public override string Value
        {
            get { return ( mOwner.Direction.ToString() ); }
            set { mOwner.Direction = value; }
        }

        #endregion
    }

    internal class ECUPropertyValidFrame : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUPropertyValidFrame(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_PROP_VALID_FRAME;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// The flag is shown in BoolType's text form. A write starts from No and takes whatever
        /// InitFromString makes of the text: ValidFrame is set only when the result is Yes and
        /// cleared in every other case.
        /// </summary>
        public override string Value
        {
            get 
            {
                BoolType filterValue = new BoolType(mOwner.ValidFrame ? eBoolType.Yes : eBoolType.No);
                return ( filterValue.ToString() ); 
            }
            set
            {
                BoolType filterValue = new BoolType(eBoolType.No);
                filterValue.InitFromString( value );
                if ( filterValue.BoolTypeValue == eBoolType.Yes )
                {
                    mOwner.ValidFrame = true;
                }
                else
                {
                    mOwner.ValidFrame = false;
                }
            }
        }

        #endregion
    }

    internal class ECUPropertyNoResponse : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUPropertyNoResponse(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_NO_RESPONSE;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// Same BoolType text round trip as the valid-frame property, applied to NoResponse.
        /// </summary>
        public override string Value
        {
            get 
            {
                BoolType filterValue = new BoolType(mOwner.NoResponse ? eBoolType.Yes : eBoolType.No);
                return ( filterValue.ToString() ); 
            }
            set
            {
                BoolType filterValue = new BoolType(eBoolType.No);
                filterValue.InitFromString(value);
                if ( filterValue.BoolTypeValue == eBoolType.Yes )
                {
                    mOwner.NoResponse = true;
                }
                else
                {
                    mOwner.NoResponse = false;
                }
            }
        }

        #endregion
    }

    internal class ECUPropertyCSError : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUPropertyCSError(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_CS_ERROR;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// Same BoolType round trip, applied to CsError.
        /// </summary>
        public override string Value
        {
            get 
            {
                BoolType filterValue = new BoolType(mOwner.CsError ? eBoolType.Yes : eBoolType.No);
                return ( filterValue.ToString() ); 
            }
            set
            {
                BoolType filterValue = new BoolType(eBoolType.No);
                filterValue.InitFromString(value);
                if ( filterValue.BoolTypeValue == eBoolType.Yes )
                {
                    mOwner.CsError = true;
                }
                else
                {
                    mOwner.CsError = false;
                }
            }
        }

        #endregion
    }

    internal class ECUPropertyIllegalResponse : ECUFilterProperty
    {
        #region public (Constructors and Methods)

        public ECUPropertyIllegalResponse(IConfiguredECUFilter owner) : base(owner)
        {
            mDisplayName = Strings.LFBStrings.TEXT_ILLEGAL_RESPONSE;
            mGroup = Strings.LFBStrings.TEXT_PROP_GROUP_EVENTS;
            mReadOnly = !owner.DBConnectionExists;
        }

        #endregion

        #region public (IFilterProperty interface)

        /// <summary>
        /// Same BoolType round trip, applied to IllegalResponse; every result other than Yes stores
        /// false.
        /// </summary>
        public override string Value
        {
            get 
            {
                BoolType filterValue = new BoolType(mOwner.IllegalResponse ? eBoolType.Yes : eBoolType.No);
                return ( filterValue.ToString() ); 
            }
            set
            {
                BoolType filterValue = new BoolType(eBoolType.No);
                filterValue.InitFromString(value);
                if ( filterValue.BoolTypeValue == eBoolType.Yes )
                {
                    mOwner.IllegalResponse = true;
                }
                else
                {
                    mOwner.IllegalResponse = false;
                }
            }
        }

        #endregion
    }
}
