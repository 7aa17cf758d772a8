/*
 * Event data with no members beyond System.EventArgs; it declares only a parameterless
 * constructor.
 */
using System;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
    public class SaveRowEventArgs : System.EventArgs
    {
        public SaveRowEventArgs()
            : base()
        { }
    }
}
