/*
 * A MenuItem that carries two free-form strings, a key and a type, both empty by default, and
 * paints itself unless built with the HPL face style. The constructor stores the style before Init
 * reads it to set OwnerDraw, so only non-HPL items reach the measuring and drawing overrides.
 * Those overrides size each item from the system menu font and fill it white, or sky blue with a
 * black frame when selected.
 */
using ObdaLin.Framework;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaLin.Controls
{
    /// <summary>
    /// 自定义菜单控件
    /// </summary>
    public class FunMenuItem : MenuItem
    {
        #region 参数

        private tagFaceStyle _faceStyle;

        /// <summary>
        /// 菜单按钮标识
        /// </summary>
        private string _funMenuKey = "";

        public string FunMenuKey
        {
            get { return _funMenuKey; }
            set { _funMenuKey = value; }
        }

        /// <summary>
        /// 菜单类别
        /// </summary>
        private string _funMenuType = "";

        public string FunMenuType
        {
            get { return _funMenuType; }
            set { _funMenuType = value; }
        }

        #endregion 参数

        #region 方法

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="faceStyle"></param>
        public FunMenuItem(tagFaceStyle faceStyle)
        {
            //
            // Windows Form 设计器支持所必需的
            //
            InitializeComponent();
            _faceStyle = faceStyle;
            Init();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 自变量

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion 自变量

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Any style other than HPL turns on owner drawing, which is what makes Windows Forms
            // call OnMeasureItem and OnDrawItem for this item.
            if (_faceStyle == tagFaceStyle.HPL)
            {
                this.OwnerDraw = false;
            }
            else
            {
                this.OwnerDraw = true;
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);

            // Width is the measured text width truncated to int plus 20, e.g. text measuring 63.7
            // px gives 83; height is the system menu height plus 2.
            e.ItemWidth = (int)e.Graphics.MeasureString(this.Text, SystemInformation.MenuFont).Width + 20;
            int _DistanceItem = 2;
            e.ItemHeight = SystemInformation.MenuHeight + _DistanceItem;
        }

        /// <summary>
        /// 重画按钮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            string text = this.Text;
            // Selected is a flag bit, so any state that includes it counts as selected, whatever
            // other bits are set.
            bool boolSelected = ((e.State & DrawItemState.Selected) > 0);

            System.Drawing.SizeF sizeText = e.Graphics.MeasureString(text, SystemInformation.MenuFont);
            System.Drawing.Graphics g = e.Graphics;
            if (boolSelected)
            {
                g.FillRectangle(Brushes.SkyBlue, e.Bounds);
                // Text starts 10 px from the left and is centred vertically, e.g. a 20 px row with
                // 15 px text puts it 2.5 px below the top.
                g.DrawString(text, SystemInformation.MenuFont, Brushes.Black, e.Bounds.X + 10, e.Bounds.Y + (e.Bounds.Height - sizeText.Height) / 2);
                // The frame is one pixel narrower and shorter than Bounds because DrawRectangle
                // paints width+1 by height+1 pixels, which keeps the right and bottom edges inside
                // the item.
                e.Graphics.DrawRectangle(Pens.Black, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }
            else
            {
                g.FillRectangle(Brushes.White, e.Bounds);
                g.DrawString(text, SystemInformation.MenuFont, Brushes.Black, e.Bounds.X + 10, e.Bounds.Y + (e.Bounds.Height - sizeText.Height) / 2);
            }
        }

        #endregion 方法
    }
}
