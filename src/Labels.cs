using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObdaLin.Framework;

namespace ObdaLin.Controls
{
	/// <summary>
	/// 标签: a label whose text is LableText; LableStyle and Angle record the face it is drawn
	/// with.
	/// </summary>
	public class Labels : System.Windows.Forms.Label
	{
		private tagFaceStyle _LableStyle = tagFaceStyle.Color;
		private float _Angle = 90f;

		public Labels()
		{
			this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		}

		[DefaultValue("")]
		public string LableText
		{
			get {return this.Text;}
			set {this.Text = value;}
		}

		public tagFaceStyle LableStyle
		{
			get {return _LableStyle;}
			set {_LableStyle = value; Invalidate();}
		}

		[DefaultValue(90.0f)]
		public float Angle
		{
			get {return _Angle;}
			set {_Angle = value;}
		}
	}
}
