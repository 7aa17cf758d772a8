/*
 * An owner-drawn toolbar button that paints each frame into an offscreen bitmap and then copies
 * that bitmap onto the screen. The mouse enter, leave, down and up handlers set the hover and
 * pressed flags and call Invalidate. OnPaint then draws either a separator or the button face: the
 * fill depends on face style, flat style and those flags, an image (color-keyed on its top-left
 * pixel) or the text is centred on it, and hovering adds a frame. The offscreen bitmap is created
 * at the first paint after a resize and released on every size change. In Drop style with a menu
 * assigned, a click paints the pressed look directly and shows the menu under the control instead
 * of raising Click.
 */
namespace ObdaLin.Controls {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ObdaLin.Framework;

    public class Button : System.Windows.Forms.UserControl, System.Windows.Forms.IButtonControl {
        /// <summary>
        /// Width recorded when a non-null Image is assigned; while it is nonzero, OnSizeChanged
        /// forces Width back to it, so an image button keeps a fixed width. Assigning null later
        /// leaves it unchanged.
        /// </summary>
        private int _width;
        /// <summary>
        /// Hover flag: set on mouse enter and cleared on mouse leave or after the drop-down menu
        /// closes. It selects the hover fills, the shifted image, the text nudge and the frame.
        /// </summary>
        private bool _intRect=false;
        /// <summary>
        /// Pressed flag, set on mouse down and cleared on mouse up wherever the button is released.
        /// </summary>
        private bool _mouseDown=false;
        /// <summary>
        /// True only while OnClick paints the drop-down button; it makes DrawButton treat the
        /// control as both hovered and pressed.
        /// </summary>
        private bool _mouseClick=false;
        private string _BtnText;
        /// <summary>
        /// Handed to the tooltip each time the pointer enters, so a change shows at the next hover.
        /// </summary>
        private string _toolTipText="";
        private tagFlatStyle _flatStyle=tagFlatStyle.Flat;
        private tagBtnStyle _style=tagBtnStyle.Button;
        private tagFaceStyle _faceStyle=tagFaceStyle.Color;
        /// <summary>
        /// Gradient angle in degrees, passed to every LinearGradientBrush; at 90 the white end is
        /// at the top and the silver end at the bottom.
        /// </summary>
        private float _angle=90f;
        private ContextMenu _drowDownMenu=null;
        private Image _image=null;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Back buffer owned by this control; it is released by OnSizeChanged and Dispose, and
        /// recreated by the next paint.
        /// </summary>
        private Bitmap m_bmpOffscreen;
        
        /// <summary>
        /// Tooltip delays are in milliseconds: it appears 400 ms after hovering, stays 5 s, and
        /// takes 100 ms to switch between controls.
        /// </summary>
        public Button() {            
            InitializeComponent();
            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 400;
            toolTip.ReshowDelay = 100;
            // Mono shows a tooltip only on the active form, which for an MDI child is its parent.
            toolTip.ShowAlways = true;
        }

        /// <summary>
        /// The tooltip and the offscreen bitmap are released only on the disposing path; the
        /// finalizer path just calls the base.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
                toolTip.Dispose();
                if(m_bmpOffscreen != null) {
                    m_bmpOffscreen.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.Size = new System.Drawing.Size(28,28);
        }

        /// <summary>
        /// Invalidate makes the new text appear at the next paint.
        /// </summary>
        [DefaultValue("")]
        public string BtnText {
            set { _BtnText=value;Invalidate(); }
            get { return _BtnText; }
        }

        /// <summary>
        /// Read by each fill at paint time; the setter itself does not repaint.
        /// </summary>
        [DefaultValue(90.0f)]
        public float Angle {
            set { _angle=value; }
            get { return _angle; }
        }

        public System.Drawing.Image Image {
            // Pinning the width here means later layout changes snap back. For example, on a
            // 28-wide button the Image setter stores 28, and a resize to 40 is undone in
            // OnSizeChanged.
            set {
                _image=value;
                if(_image != null) {
                    _width = Width;
                }
                Invalidate();
            }
            get { return _image; }
        }

        [DefaultValue(tagFlatStyle.Flat)]
        public tagFlatStyle FlatStyle {
            set { _flatStyle=value;Invalidate(); }
            get { return _flatStyle; }
        }

        [DefaultValue(tagFaceStyle.Color)]
        public tagFaceStyle FaceStyle {
            set { _faceStyle=value;Invalidate(); }
            get { return _faceStyle; }
        }

        [DefaultValue(tagBtnStyle.Button)]
        public tagBtnStyle Style {
            set { _style=value;Invalidate(); }
            get { return _style; }
        }

        /// <summary>
        /// No repaint is needed, because OnMouseEnter reads the value.
        /// </summary>
        public string ToolTipText {
            get { return _toolTipText; }
            set { _toolTipText=value; }
        }

        /// <summary>
        /// Consulted only by OnClick when Style is Drop.
        /// </summary>
        public ContextMenu DropDownMenu {
            get { return _drowDownMenu; }
            set { _drowDownMenu=value; }
        }

        /// <summary>
        /// Forces the width to 7 and draws an etched line two pixels wide: dark gray at Width/2 and
        /// white just right of it. For example, 7/2 is 3 in integer division, so the lines sit at
        /// x=3 and x=4 and run from y=3 to Height-3.
        /// </summary>
        private void Paint_Separator(Graphics g) {
            Width = 7;
            System.Drawing.Drawing2D.LinearGradientBrush lbrush;
            // The gradient is drawn only for the Color face style; otherwise the normal control
            // background stays.
            if(_faceStyle == tagFaceStyle.Color) {
                lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.White, Color.Silver, 90f);
                g.FillRectangle(lbrush, ClientRectangle);
                lbrush.Dispose();
            }
            Rectangle Ret = ClientRectangle;
            System.Drawing.PointF start = new System.Drawing.PointF(Ret.Width / 2, Ret.X + 3);
            System.Drawing.PointF end = new System.Drawing.PointF(Ret.Width / 2, Ret.Height - 3);
            g.DrawLine(Pens.DarkGray, start, end);
            start = new System.Drawing.PointF(Ret.Width / 2 + 1, Ret.X + 3);
            end = new System.Drawing.PointF(Ret.Width / 2 + 1, Ret.Height - 3);
            g.DrawLine(Pens.White, start, end);
        }
    
        /// <summary>
        /// The tooltip text is reassigned on every entry, so ToolTipText edits take effect at the
        /// next hover.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e) {
            toolTip.SetToolTip(this,_toolTipText);
            _intRect = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e) {
            _intRect = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            _mouseDown = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            _mouseDown=false;
            Invalidate();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Assigning Width re-enters this handler once, and that second pass sets the same value,
        /// so no further size event follows. The bitmap is dropped so the next paint allocates one
        /// that matches the new client size.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e) {
            if(_width != 0) {
                Width = _width;
            }
            if(m_bmpOffscreen != null) {
                m_bmpOffscreen.Dispose();
                m_bmpOffscreen = null;
            }
            base.OnSizeChanged(e);                    
        }

        /// <summary>
        /// Separator style goes to Paint_Separator and every other style to DrawButton.
        /// base.OnPaint runs last, so Paint subscribers draw over the button.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            if(this.Visible) {
                Graphics g = e.Graphics;
                switch(this.Style) {
                    case tagBtnStyle.Separator:
                        Paint_Separator(g);
                        break;
                    default:
                        DrawButton(g);
                        break;
                }
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Designer preview: always the white-to-silver gradient at _angle, with no hover or
        /// pressed states and no frame.
        /// </summary>
        private void DrawDesign(Graphics g) {
            // The bitmap is sized from the client area at the first paint after each size change,
            // which drops the old one (OnSizeChanged).
            if(m_bmpOffscreen == null) {        // Lazy create the offscreen Bitmap
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
            }
            // A Graphics for the bitmap is created on every paint and disposed once the bitmap has
            // been copied to the screen.
            Graphics gxOff = Graphics.FromImage(m_bmpOffscreen);

            gxOff.Clear(BackColor);
            Rectangle ret;
            System.Drawing.Drawing2D.LinearGradientBrush lbrush = 
                    new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.White, Color.Silver, _angle);
            gxOff.FillRectangle(lbrush, ClientRectangle);
            lbrush.Dispose();
            if(_image != null) {
                // Centring uses integer division. A 16-pixel image in a 28-pixel control gets
                // offset (28-16)/2 = 6; an odd remainder rounds down.
                int iX = (Width - _image.Width) / 2;
                int iY = (Height - _image.Height) / 2;
                ret = new Rectangle(iX,iY,_image.Width,_image.Height);
                ImageAttributes imageAttr = new ImageAttributes();
                // Low and high keys are the same color, so only pixels exactly matching the
                // image's top-left pixel are drawn transparent.
                imageAttr.SetColorKey(BackgroundImageColor(_image),BackgroundImageColor(_image));
                gxOff.DrawImage(_image,ret,0,0,_image.Width,_image.Height,GraphicsUnit.Pixel,imageAttr);
                imageAttr.Dispose();
            }
            else if(_BtnText != null) {
                DrawText(gxOff);
            }
            Rectangle rect = ClientRectangle;
            rect.Width = rect.Width - 1;
            rect.Height = rect.Height - 1;
            // A single copy to the screen avoids the flicker of drawing each layer directly.
            g.DrawImage(m_bmpOffscreen,0,0);
            gxOff.Dispose();
        }

        /// <summary>
        /// Centres the string, measured with the control Font; an empty string draws nothing. The
        /// width is truncated before halving: 60 wide with text 33.4 wide gives x = (60-33)/2 = 13.
        /// When hovered, the text moves up and left by one pixel.
        /// </summary>
        private void DrawText(Graphics gxOff) {
            if(_BtnText.Length > 0) {
                SizeF size = gxOff.MeasureString(_BtnText, Font);
                RectangleF layoutRectangle;
                Rectangle ret = ClientRectangle;
                int x = (ret.Width - (int)size.Width)/2;
                layoutRectangle = new RectangleF(x,(ret.Height - size.Height)/2,size.Width,size.Height);
                if(_intRect) {
                    layoutRectangle.X = layoutRectangle.X - 1;
                    layoutRectangle.Y = layoutRectangle.Y - 1;
                }
                gxOff.DrawString(_BtnText,Font,Brushes.Black,layoutRectangle);
            }
        }

        /// <summary>
        /// Runtime painting, which picks colors from the face style, flat style and the hover and
        /// pressed flags, then adds the image or text and the hover frame.
        /// </summary>
        private void DrawButton(Graphics g) {
            if(DesignMode) {
                DrawDesign(g);
            }
            else {
                bool IsChecked = false;
                if(m_bmpOffscreen == null) {        // Lazy create the offscreen Bitmap
                    m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                }
                Graphics gxOff = Graphics.FromImage(m_bmpOffscreen);
                gxOff.Clear(BackColor);
                // Lets OnClick paint the pressed look while the drop-down menu is open; OnClick
                // clears these flags once the menu returns.
                if(_mouseClick) {
                    _intRect = true;
                    _mouseDown = true;
                }
                    // With the Color face, a non-hovered button gets the white-to-silver gradient.
                    // Hovered and pressed gives DarkGray (Standard) or LightGray. Hovered only
                    // gives Silver (Standard) or the parent's back color. Both brush colors are
                    // equal in those cases, so the fill is solid.
                    switch(_faceStyle) {
                        case tagFaceStyle.Color:
                            System.Drawing.Drawing2D.LinearGradientBrush lbrush;
                            if(_intRect) {
                                if(_mouseDown) {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.DarkGray, Color.DarkGray, _angle); 
                                    } else { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.LightGray, Color.LightGray, _angle); 
                                    }
                                }
                                else {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.Silver, Color.Silver, _angle); 
                                    } else { 
                                        // Parent.BackColor needs a parent, so a parentless button
                                        // hovered in a non-Standard flat style throws here.
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Parent.BackColor, Parent.BackColor, _angle); 
                                    }
                                }
                            }
                            else {
                                lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.White, Color.Silver, _angle);
                            }
                            gxOff.FillRectangle(lbrush, ClientRectangle);
                            lbrush.Dispose();
                            break;
                        // Other face styles follow the same table with solid brushes, except that
                        // a non-hovered button blends into the parent's back color, which again
                        // requires a parent.
                        default:
                            System.Drawing.SolidBrush sbrush;
                            if(_intRect) {
                                if(_mouseDown) {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        sbrush = new System.Drawing.SolidBrush(Color.DarkGray); 
                                    } else { 
                                        sbrush = new System.Drawing.SolidBrush(Color.LightGray); 
                                    }
                                }
                                else {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        sbrush = new System.Drawing.SolidBrush(Color.Silver); 
                                    } else { 
                                        sbrush = new System.Drawing.SolidBrush(Parent.BackColor); 
                                    }
                                }
                            }
                            else {
                                sbrush = new System.Drawing.SolidBrush(Parent.BackColor);
                            }
                            gxOff.FillRectangle(sbrush, ClientRectangle);
                            sbrush.Dispose();
                            break;
                    }

                    Rectangle ret;
                    if(_image != null) {
                        int iX = (Width - _image.Width) / 2;
                        int iY = (Height - _image.Height) / 2;

                        // Flat or non-hovered buttons keep the image centred. Otherwise a press
                        // shifts it one pixel down-right and a plain hover one pixel up-left, so
                        // it looks sunk or raised.
                        if((_intRect == false) || (FlatStyle == tagFlatStyle.Flat)) {
                            ret = new Rectangle(iX,iY,_image.Width,_image.Height);
                        }
                        else {
                            if(_mouseDown) {
                                ret = new Rectangle(iX + 1,iY + 1,_image.Width,_image.Height);
                            }
                            else {
                                ret = new Rectangle(iX - 1,iY - 1,_image.Width,_image.Height);
                                IsChecked = false;
                            }
                        }
                        ImageAttributes imageAttr = new ImageAttributes();
                        imageAttr.SetColorKey(BackgroundImageColor(_image),BackgroundImageColor(_image));
                        if(IsChecked) {
                            ImageAttributes imageAttr2 = new ImageAttributes();
                            Rectangle ret2 = new Rectangle(iX + 1,iY + 1,_image.Width,_image.Height);
                            gxOff.DrawImage(_image,ret2,0,0,_image.Width,_image.Height,GraphicsUnit.Pixel,imageAttr2);
                        }
                        gxOff.DrawImage(_image,ret,0,0,_image.Width,_image.Height,GraphicsUnit.Pixel,imageAttr);
                        imageAttr.Dispose();
                    }
                    else if(_BtnText != null) {
                        DrawText(gxOff);
                    }
                // The frame is one pixel smaller because DrawRectangle covers width+1 pixels. A
                // 28x28 control gives a 27x27 rectangle whose edges land on pixels 0 and 27.
                if(_intRect) {
                    ret = ClientRectangle;
                    ret.Width = ret.Width - 1;
                    ret.Height = ret.Height - 1;
                    gxOff.DrawRectangle(Pens.SteelBlue,ret);
                    // Flat style adds white highlights: on the top and left edges when hovered,
                    // and on the bottom and right edges when pressed, so the edge appears raised
                    // or sunk.
                    if(FlatStyle == tagFlatStyle.Flat) {
                        System.Drawing.PointF p1 = new System.Drawing.PointF(0,0);
                        System.Drawing.PointF p2 = new System.Drawing.PointF(ret.Width,0);
                        System.Drawing.PointF p3 = new System.Drawing.PointF(0,ret.Height);
                        System.Drawing.PointF p4 = new System.Drawing.PointF(ret.Width,ret.Height);
                        if(_mouseDown) {
                            gxOff.DrawLine(Pens.White,p2,p4);
                            gxOff.DrawLine(Pens.White,p3,p4);
                        }
                        else {
                            gxOff.DrawLine(Pens.White,p1,p2);
                            gxOff.DrawLine(Pens.White,p1,p3);
                        }
                    }
                }

                g.DrawImage(m_bmpOffscreen,0,0);
                gxOff.Dispose();
            }
        }

        /// <summary>
        /// Paints the same way as DrawButton, but it always sets the shared hover flag first, so it
        /// draws the hover look. It draws no text. The flag stays set for later paints until mouse
        /// leave clears it.
        /// </summary>
        private void DrawEnabled(Graphics g) {
            if(DesignMode) {
                DrawDesign(g);
            }
            else {
                bool IsChecked = false;
                if(m_bmpOffscreen == null) {        // Lazy create the offscreen Bitmap
                    m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                }
                Graphics gxOff = Graphics.FromImage(m_bmpOffscreen);

                gxOff.Clear(BackColor);
                _intRect=true;
                    switch(_faceStyle) {
                        case tagFaceStyle.Color:
                            System.Drawing.Drawing2D.LinearGradientBrush lbrush;
                            if(_intRect) {
                                if(_mouseDown) {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.DarkGray, Color.DarkGray, _angle); 
                                    } else { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.LightGray, Color.LightGray, _angle); 
                                    }
                                }
                                else {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.Silver, Color.Silver, _angle); 
                                    } else { 
                                        lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Parent.BackColor, Parent.BackColor, _angle); 
                                    }
                                }
                            }
                            else {
                                lbrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, Color.White, Color.Silver, _angle);
                            }
                            gxOff.FillRectangle(lbrush, ClientRectangle);
                            lbrush.Dispose();
                            break;
                        default:
                            System.Drawing.SolidBrush sbrush;
                            if(_intRect) {
                                if(_mouseDown) {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        sbrush = new System.Drawing.SolidBrush(Color.DarkGray); 
                                    } else { 
                                        sbrush = new System.Drawing.SolidBrush(Color.LightGray); 
                                    }
                                }
                                else {
                                    if(FlatStyle == tagFlatStyle.Standard) { 
                                        sbrush = new System.Drawing.SolidBrush(Color.Silver); 
                                    } else { 
                                        sbrush = new System.Drawing.SolidBrush(Parent.BackColor); 
                                    }
                                }
                            }
                            else {
                                sbrush = new System.Drawing.SolidBrush(Parent.BackColor);
                            }
                            gxOff.FillRectangle(sbrush, ClientRectangle);
                            sbrush.Dispose();
                            break;
                    }

                    Rectangle ret;
                    if(_image != null) {
                        int iX = (Width - _image.Width) / 2;
                        int iY = (Height - _image.Height) / 2;

                        if((_intRect == false) || (FlatStyle == tagFlatStyle.Flat)) {
                            ret = new Rectangle(iX,iY,_image.Width,_image.Height);
                        }
                        else {
                            if(_mouseDown) {
                                ret = new Rectangle(iX + 1,iY + 1,_image.Width,_image.Height);
                            }
                            else {
                                ret = new Rectangle(iX - 1,iY - 1,_image.Width,_image.Height);
                                IsChecked = false;
                            }
                        }
                        ImageAttributes imageAttr = new ImageAttributes();
                        imageAttr.SetColorKey(BackgroundImageColor(_image),BackgroundImageColor(_image));
                        if(IsChecked) {
                            ImageAttributes imageAttr2 = new ImageAttributes();
                            Rectangle ret2 = new Rectangle(iX + 1,iY + 1,_image.Width,_image.Height);
                            gxOff.DrawImage(_image,ret2,0,0,_image.Width,_image.Height,GraphicsUnit.Pixel,imageAttr2);
                        }
                        gxOff.DrawImage(_image,ret,0,0,_image.Width,_image.Height,GraphicsUnit.Pixel,imageAttr);
                        imageAttr.Dispose();
                    }
                    if(_intRect) {
                        ret = ClientRectangle;
                        ret.Width = ret.Width - 1;
                        ret.Height = ret.Height - 1;
                        gxOff.DrawRectangle(Pens.SteelBlue,ret);
                        if(FlatStyle == tagFlatStyle.Flat) {
                            System.Drawing.PointF p1 = new System.Drawing.PointF(0,0);
                            System.Drawing.PointF p2 = new System.Drawing.PointF(ret.Width,0);
                            System.Drawing.PointF p3 = new System.Drawing.PointF(0,ret.Height);
                            System.Drawing.PointF p4 = new System.Drawing.PointF(ret.Width,ret.Height);
                            if(_mouseDown) {
                                gxOff.DrawLine(Pens.White,p2,p4);
                                gxOff.DrawLine(Pens.White,p3,p4);
                            }
                            else {
                                gxOff.DrawLine(Pens.White,p1,p2);
                                gxOff.DrawLine(Pens.White,p1,p3);
                            }
                        }
                    }

                g.DrawImage(m_bmpOffscreen,0,0);
                gxOff.Dispose();
            }
        }

        /// <summary>
        /// Reads pixel (0,0) from a Bitmap copy of the image; the using block disposes the copy
        /// after the read.
        /// </summary>
        private Color BackgroundImageColor(Image image) {
            using(Bitmap bmp = new Bitmap(image)) {
                return(bmp.GetPixel(0,0));
            }
        }

        /// <summary>
        /// In Drop style with a menu, the pressed face is painted straight onto a Graphics from
        /// CreateGraphics. ContextMenu.Show blocks until the menu closes, so a queued Invalidate
        /// would not repaint in time.
        /// </summary>
        protected override void OnClick(System.EventArgs e) {
            if(Style == tagBtnStyle.Drop) {
                if(DropDownMenu != null) {
                    Graphics g = this.CreateGraphics();

                    _mouseClick = true;
                    DrawButton(g);

                    // The menu's top-left corner is placed at the control's bottom-left, in
                    // control coordinates.
                    Point p = new Point(0,ClientRectangle.Height);
                    DropDownMenu.Show(this,p );
                    // The state is reset after Show returns, that is, once the menu has closed.
                    _mouseClick = false;
                    _intRect = false;
                    _mouseDown = false;
                    g.Dispose();
                }
                else {
                    base.OnClick(e);
                }
            }
            else {
                base.OnClick(e);
            }
        }

        /// <summary>
        /// The getter always reports None and the setter discards the value.
        /// </summary>
        public DialogResult DialogResult {
            get { return System.Windows.Forms.DialogResult.None; }
            set {  }
        }

        public void PerformClick() {
        }
        public void NotifyDefault(bool value) {
        }
    }
}
