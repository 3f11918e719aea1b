/*
 * Wraps an ActivationFlag so that a list or grid can show its localized text and sort by it.
 * ToString maps the flag to a string from the LFBStrings resources. CompareTo orders presenters by
 * that text, so sorting follows the displayed words and not the enum values.
 */
using Vector.CANalyzer.LIN.FilterBlock.Strings;
namespace Vector.CANalyzer.LIN.FilterBlock
{
  
    /// <summary>
    /// Presenter for Channel Flags
    /// </summary>
    internal class ActivationFlagPresenter : System.IComparable
    {
        private ActivationFlag mFlag;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="flag">Activation Flag</param>
        public ActivationFlagPresenter(ActivationFlag flag)
        {
            mFlag = flag;
        }

        /// <summary>
        /// Flag
        /// </summary>
        public ActivationFlag Value
        {
            get { return mFlag; }
        }
      
        /// <summary>
        /// ToString()
        /// </summary>
        public override string ToString()
        {
            switch (mFlag)
            {
                case ActivationFlag.Disabled: return LFBStrings.TEXT_PROP_ACTIVATION_DISABLED;
                case ActivationFlag.Enabled: return LFBStrings.TEXT_PROP_ACTIVATION_ENABLED;
                case ActivationFlag.Ignored: return LFBStrings.TEXT_PROP_ACTIVATION_IGNORED;
                // Not possible!
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Compare To
        /// </summary>
        public int CompareTo(object obj)
        {
            ActivationFlagPresenter presenter = obj as ActivationFlagPresenter;
            if(null != presenter)
            {
                // Ordering is by the localized text, so the sort order can change with the UI
                // language.
                return this.ToString().CompareTo(presenter.ToString());
            }
            // Null, or an object of any other type, compares as equal.
            return 0;
        }
    }
}
