/*
 * Adapts one filter control view into a table row: Name and Text are read from the view on every
 * access, so refreshing the grid shows current values.
 */
namespace Vector.CANalyzer.LIN.FilterBlock
{
    using System;

    /// <summary>
    /// Row of the overview table, wrapping one <see cref="IFilterControlView"/>.
    /// </summary>
    internal class ControlItem : IDisposable
    {
        private IFilterControlView mView;

        public ControlItem(IFilterControlView view)
        {
            mView = view;
        }

        public IFilterControlView ControlView
        {
            get { return mView; }
        }

        public string Name
        {
            get { return mView.DisplayText + ": "; }
        }

        public string Text
        {
            get { return mView.GetOverviewText(); }
        }

        public void Dispose()
        {
            // Name and Text dereference the view, so reading them after this throws.
            mView = null;
        }
    }
}
