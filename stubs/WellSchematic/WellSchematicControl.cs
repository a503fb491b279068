// Stand-in for the well schematic control library WellSchematic (see README): the base control and its event argument type.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WellSchematic
{
    /// <summary>Base of the schematic controls; derived controls draw the well.</summary>
    public class WellSchematicControl : UserControl, ISupportInitialize
    {
        public enum ProductType
        {
            Olga,
            WellSchematicDML,
            GenericApp
        }

        private bool _initializing;

        public WellSchematicControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public ProductType Product { get; set; }

        /// <summary>True between BeginInit and EndInit.</summary>
        protected bool Initializing
        {
            get { return _initializing; }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            Invalidate();
        }
    }

    /// <summary>Event data carrying one value.</summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
