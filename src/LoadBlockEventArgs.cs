/*
 * Event data that carries one tagDBMoveMethod value. It is given at construction and stays
 * writable through LoadMethod, so handlers can read or replace it.
 */
using System;
using System.Windows.Forms;
using ObdaLin.Framework;
namespace ObdaLin.Controls
{
    public class LoadBlockEventArgs : System.EventArgs
    {
        private tagDBMoveMethod loadMethod;
        public LoadBlockEventArgs(tagDBMoveMethod LoadMethod): base()
        {
            loadMethod = LoadMethod;
        }
        public tagDBMoveMethod LoadMethod
        {
            get
            { 
                return loadMethod;
            }
            set
            {
                loadMethod = value;
            }
        }
    }
}
