/*
 * Event data with one writable flag, CalcelDelete. It starts false, and any handler that holds the
 * instance can set it through the public setter.
 */
using System;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
    public class BeforeDataDeleteEventArgs : System.EventArgs
    {
        public bool CalcelDelete
        {
            get
            {
                return _CalcelDelete;
            }
            set
            {
                _CalcelDelete = value;
            }
        }

        private bool _CalcelDelete = false;
        public BeforeDataDeleteEventArgs()
            : base()
        { }
    }



}
