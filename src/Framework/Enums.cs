using System;

namespace ObdaLin.Framework
{
	/// <summary>
	/// 编辑状态. Files written at different times name one state in several ways; the names
	/// of one state are aliases of one value. Normal (0) is the browse state.
	/// </summary>
	public enum tagEditMode
	{
		Normal = 0,
		Browse = Normal,
		EditMode = Normal,
		Append = 1,
		Add = Append,
		Edit = 2,
		Delete = 3
	}

	/// <summary>
	/// 资料类型. DataUtil names one set of these values and InputTextBox the other.
	/// </summary>
	public enum tagDataType
	{
		String = 0,
		Text = String,
		DataString = String,
		Date = 1,
		YearMonth = 2,
		Month = YearMonth,
		TimeHM = 3,
		Time = TimeHM,
		TimeHMS = 4,
		TimeMS = TimeHMS,
		Boolean = 5,
		YesNo = Boolean,
		Int = 6,
		Integer = Int,
		Numeric = 7,
		Decimal = Numeric,
		Long = 8,
		RTF = 9,
		Enmu = 10
	}

	/// <summary>
	/// 资料移动方式
	/// </summary>
	public enum tagDBMoveMethod
	{
		None = 0,
		First = 1,
		Back = 2,
		Previous = Back,
		Next = 3,
		Last = 4,
		ReLoad = 5
	}

	/// <summary>
	/// Grid 栏位样式
	/// </summary>
	public enum tagColumnStyle
	{
		Input = 0,
		Normal = Input,
		Text = 1,
		DataColumn = Text,
		显示列 = Text,
		Label = 2,
		TimePicker = 3,
		Hidden = 4
	}

	/// <summary>
	/// 按钮样式: a plain button, a separator, or a button that drops down its menu.
	/// </summary>
	public enum tagBtnStyle
	{
		Button = 0,
		Separator = 1,
		Off = Separator,
		OnlyPic = Separator,
		Drop = 2,
		NoEnter = Drop,
		WithWord = Drop
	}

	/// <summary>
	/// 平面样式
	/// </summary>
	public enum tagFlatStyle
	{
		Standard = 0,
		FlatOff = Standard,
		Flat = 1,
		flsFlat = Flat,
		平面型 = Flat
	}

	/// <summary>
	/// 外观样式
	/// </summary>
	public enum tagFaceStyle
	{
		Color = 0,
		HPL,
		BlackOnGray,
		Style_2007,
		Style_2010_2,
		Lable,
		lbSimple,
		定长
	}

	/// <summary>
	/// 容器类型: every type but Single holds grids.
	/// </summary>
	public enum tagContainerType
	{
		Single = 0,
		Multipul,
		DataBrowDetail,
		DataGridView
	}

	/// <summary>
	/// 输入方式
	/// </summary>
	public enum tagKeyInType
	{
		Normal = 0,
		ReadOnly,
		AutoInc,
		AutoBuildWithSysGUID
	}

	/// <summary>
	/// 选择方式
	/// </summary>
	public enum tagSelectMode
	{
		None = 0,
		Locked,
		OnlyText
	}

	/// <summary>
	/// 分页方式. OutPage opens the first page.
	/// </summary>
	public enum tagPageMethod
	{
		查找首页 = 0,
		向上翻一页,
		向下翻一页,
		查找末页,
		按键定位,
		OutPage
	}

	/// <summary>
	/// 选择窗口样式
	/// </summary>
	public enum OpenWinStyle
	{
		Normal = 0
	}
}
