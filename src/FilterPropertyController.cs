/*
 * Builds the fixed lists of filter-property rows for frames and for ECUs, and wraps a yes/no value
 * for conversion to and from display text. Each descriptor-list constructor creates an empty list
 * and then fills it once, in a set order, with FilterPropertyEmptyText entries. Each entry pairs a
 * group caption (events or network) with a property name. BoolType maps between eBoolType and the
 * localized yes and no strings, and GetValues supplies those same two strings as the choices
 * offered.
 */
using System;
using System.Collections.Generic;
using Vector.CANalyzer.LIN.FilterBlock.Strings;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Frame rows: twelve entries, with seven in the events group (ID, channel, enabled, valid
    /// frame, no response, checksum error, illegal response) followed by five in the network group
    /// (database, publisher, frame name, length, type).
    /// </summary>
    class FramePropertyDescriptorList
    {
        private List<IFilterProperty> mPropertyList;
        /// <summary>
        /// Returns the list itself, so callers that add or remove entries change what this object
        /// holds; the setter replaces the list wholesale and bypasses InitializeProperties.
        /// </summary>
        public List<IFilterProperty> Properties
        {
            get { return mPropertyList; }
            set { mPropertyList = value; }
        }

        internal FramePropertyDescriptorList()
        {
            mPropertyList = new List<IFilterProperty>();
            // Must run after the list is created, since InitializeProperties only appends to
            // mPropertyList.
            InitializeProperties();
        }

        /// <summary>
        /// The order of the Add calls is the order of the rows: all events-group entries come
        /// first, then the network-group entries.
        /// </summary>
        private void InitializeProperties()
        {
            // "Events" group
            FilterPropertyEmptyText textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_ID);
            mPropertyList.Add(textProp);

            // The local is reused, but each Add stores a separate new instance, so entries never
            // share an object.
            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_CHANNEL);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_ENABLED);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_VALID_FRAME);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_NO_RESPONSE);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_CS_ERROR);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_ILLEGAL_RESPONSE);
            mPropertyList.Add(textProp);

            // "Network" group
            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_PROP_NAME_DATABASE);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_PUBLISHER);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_FRAME_NAME);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_FRAME_LENGTH);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_FRAME_TYPE);
            mPropertyList.Add(textProp);
        }
    }

    /// <summary>
    /// ECU rows: ten entries. Unlike the frame list, the events group has no ID row and adds
    /// direction after enabled, and the network group holds node name and node address instead of
    /// the publisher and frame rows.
    /// </summary>
    class ECUPropertyDescriptorList
    {
        #region variables

        private List<IFilterProperty> mPropertyList;

        /// <summary>
        /// Same sharing rule as the frame list: the getter hands out the live list, and the setter
        /// swaps it without refilling.
        /// </summary>
        public List<IFilterProperty> Properties
        {
            get { return mPropertyList; }
            set { mPropertyList = value; }
        }

        #endregion

        #region constructor

        internal ECUPropertyDescriptorList()
        {
            mPropertyList = new List<IFilterProperty>();
            InitializeProperties();
        }

        #endregion

        #region internal functions

        private void InitializeProperties()
        {
            // "Events" group
            FilterPropertyEmptyText textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_CHANNEL);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_ENABLED);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_NAME_DIRECTION);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_PROP_VALID_FRAME);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_NO_RESPONSE);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_CS_ERROR);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_EVENTS
                                                , LFBStrings.TEXT_ILLEGAL_RESPONSE);
            mPropertyList.Add(textProp);

            // "Network" group
            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_PROP_NAME_DATABASE);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_PROP_NAME_NODE_NAME);
            mPropertyList.Add(textProp);

            textProp = new FilterPropertyEmptyText(LFBStrings.TEXT_PROP_GROUP_NETWORK
                                                , LFBStrings.TEXT_PROP_NAME_NODE_ADDRESS);
            mPropertyList.Add(textProp);
        }

        #endregion
    }

    /// <summary>
    /// Wraps an eBoolType so it can be shown and edited as localized yes/no text.
    /// </summary>
    class BoolType
    {
        #region variables

        private eBoolType mValue;
        
        #endregion

        #region Static Methods

        /// <summary>
        /// A new array is built on each call, with yes at index 0 and no at index 1, matching the
        /// strings that ToString produces.
        /// </summary>
        public static String[] GetValues()
        {
            return new String[] { LFBStrings.TEXT_PROP_YES,
                                  LFBStrings.TEXT_PROP_NO };
        }

        #endregion

        public eBoolType BoolTypeValue
        {
            get { return mValue; }
            set { mValue = value; }
        }

        #region constructor
        public BoolType(eBoolType dir)
        {
            // Goes through the property, so any value of the enum, even one outside Yes and No, is
            // stored as given.
            BoolTypeValue = dir;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Uses an exact, case-sensitive ordinal match against the two localized strings; any other
        /// text leaves the current value unchanged instead of resetting it.
        /// </summary>
        public void InitFromString(String s)
        {
            if (String.CompareOrdinal(LFBStrings.TEXT_PROP_YES, s) == 0)
            {
                BoolTypeValue = eBoolType.Yes;
            }
            else if (String.CompareOrdinal(LFBStrings.TEXT_PROP_NO, s) == 0)
            {
                BoolTypeValue = eBoolType.No;
            }
        }
        /// <summary>
        /// Pairs with InitFromString so that the text produced here parses back to the same value
        /// for Yes and No.
        /// </summary>
        override public String ToString()
        {
            switch (BoolTypeValue)
            {
                case eBoolType.Yes:
                    return LFBStrings.TEXT_PROP_YES;
                case eBoolType.No:
                    return LFBStrings.TEXT_PROP_NO;
                default:
                    // Any other enum value, for example (eBoolType)5, is rendered as the yes text;
                    // parsing that text back then yields Yes, not the original value.
                    return LFBStrings.TEXT_PROP_YES; // On default value, should never be reached
            }
        }

        #endregion
    }
}
