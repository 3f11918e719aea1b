//-------------------------------------------------------------------
// @brief
//
//   class FilterPropertyEmptyText: implements the class for handling properties in the filter block Dialog
//
//-------------------------------------------------------------------


using System;


namespace Vector.CANalyzer.LIN.FilterBlock
{
    /// <summary>
    /// Row with only a group and display name. Name and Value are always empty and assignments are
    /// dropped, so DrawFilterPropertyCell shows its text gray unless selected.
    /// </summary>
    internal class FilterPropertyEmptyText : FilterProperty
    {
        public FilterPropertyEmptyText(String group, String displayName)
        {
            mDisplayName = displayName;
            mGroup = group;
        }

        public override string Name
        {
            get { return String.Empty; }
        }

        public override string Value
        {
            get
            {
                return String.Empty;
            }
            set
            {
            }
        }
    }
}
