/*
 * Carries a FunButtonsEventType to event handlers together with a writable ClickOK flag that
 * starts false, so a handler can set it and the code raising the event can read it back.
 */
using System;

namespace ObdaLin.Controls
{
    /// <summary>
    /// 按钮事件参数
    /// </summary>
    public class FunButtonsEventArgs : System.EventArgs
    {
        private FunButtonsEventType eventType;

        public FunButtonsEventType EventType
        {
            get { return eventType; }
            set { eventType = value; }
        }

        public FunButtonsEventArgs(FunButtonsEventType et)
        {
            eventType = et;
        }

        private bool _ClickOK = false;

        /// <summary>
        /// 按钮是否可操作
        /// </summary>
        public bool ClickOK
        {
            get { return _ClickOK; }
            set { _ClickOK = value; }
        }
    }
}
