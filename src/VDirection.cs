/*
 * Converts a direction between DirectionType, display text and an integer code, with any value it
 * cannot match read as DirectionType.Uknown.
 */
using System;

namespace Vector.CANalyzer.LIN.FilterBlock
{
    internal class VDirection
    {
        DirectionType mValue;

        public static String[] GetValues()
        {
            // The display choices. "Tx/Rx" maps to Uknown when passed to the string constructor.
            return new String[3] { "Tx/Rx", "Tx", "Rx" };
        }

        public DirectionType DirectionType
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public String Text
        {
            get { return this.ToString(); }
            set { this.InitFromString(value); }
        }

        public VDirection(String dirString)
        {
            InitFromString(dirString);
        }

        public VDirection(DirectionType dir)
        {
            DirectionType = dir;
        }

        public VDirection(int dir)
        {
            this.InitFromInt(dir);
        }

        private void InitFromString(String s)
        {
            // The match is ordinal and case-sensitive: "tx" or "Tx/Rx" both give Uknown.
            if (String.CompareOrdinal("Tx", s) == 0)
                this.DirectionType = DirectionType.Tx;
            else if (String.CompareOrdinal("Rx", s) == 0)
                this.DirectionType = DirectionType.Rx;
            else
                this.DirectionType = DirectionType.Uknown;
        }

        private void InitFromInt(int value)
        {
            // 1 maps to Rx and 2 maps to Tx. Any other value, such as 0 or 3, maps to Uknown.
            switch (value)
            {
                case 1: mValue = DirectionType.Rx; break;
                case 2: mValue = DirectionType.Tx; break;
                default: mValue = DirectionType.Uknown; break;
            }
        }

        public override String ToString()
        {
            switch (mValue)
            {
                case DirectionType.Rx: return "Rx";
                case DirectionType.Tx: return "Tx";
                default: return "Tx/Rx";
            };
        }

        /// <summary>
        /// Uknown gives 3, so new VDirection(3).ToInt() returns 3, and new VDirection(0).ToInt()
        /// also returns 3.
        /// </summary>
        public int ToInt()
        {
            switch (mValue)
            {
                case DirectionType.Rx: return 1;
                case DirectionType.Tx: return 2;
                default: return 3;
            };
        }
    }
}
