/*
 * Event data that carries a single flag, DoSureOK. The constructor sets it, and it is read-only
 * after that.
 */
using System;
using System.Windows.Forms;


namespace ObdaLin.Controls
{
    public class AfterDataDoSureEventArgs : System.EventArgs
    {
        public bool DoSureOK
        {
            get
            {
                return _DoSureOK;
            }
        }

        private bool _DoSureOK = false;
        public AfterDataDoSureEventArgs(bool doSureOK)
        {
            _DoSureOK = doSureOK;
        }
    }
}
