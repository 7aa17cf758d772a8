using System;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 栏位样式: one grid column's settings. A struct, so an array of them can be filled
	/// element by element in place.
	/// </summary>
	public struct FieldStyle
	{
		public tagColumnStyle ColumnStyle;
		public string DataColumnName;
		public string DataCaption;
		public string DisplayColumnName;
		public string DataDefault;
		public bool DataAllowBlank;
		public bool WinCmdBtn;
		public tagKeyInType DataKeyInType;
		public tagDataType DataType;
		public tagSelectMode SelectMode;
		public string WinTitle;
		public string WinColumnList;
		public string WinColumnWidth;
		public string WinSelectSource;
		public string WinOrderKey;
		public int Width;
		public bool Visible;
	}
}
