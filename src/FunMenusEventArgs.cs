/*
 * Carries a menu item's key and text to event handlers; the constructor stores both exactly as
 * given, null included, and either can be replaced afterwards through its setter.
 */
using System;

namespace ObdaLin.Controls
{
    /// <summary>
    /// 自定义菜单参数
    /// </summary>
    public class FunMenusEventArgs : EventArgs
    {
        #region 参数

        public FunMenusEventArgs(string menuKey, string menuText)
        {
            this._menuKey = menuKey;
            this._menuText = menuText;
        }

        private string _menuKey;

        /// <summary>
        /// 菜单标识
        /// </summary>
        public string MenuKey
        {
            get { return _menuKey; }
            set { _menuKey = value; }
        }

        private string _menuText;

        /// <summary>
        /// 菜单文字
        /// </summary>
        public string MenuText
        {
            get { return _menuText; }
            set { _menuText = value; }
        }


        #endregion 参数
    }
}
