using System;

namespace ObdaLin.Controls
{
	/// <summary>
	/// 按钮类型: the 21 buttons of FunButtons, in FunbarRange's order, and Refresh of FunBrowes.
	/// </summary>
	public enum FunButtonsEventType
	{
		HeadInsert,
		HeadUpdate,
		HeadDelete,
		BodyInsert,
		BodyUpdate,
		BodyDelete,
		Other,
		Query,
		Print,
		ReInsert,
		Sure,
		Failed,
		MoveFirst,
		MovePrevious,
		MoveNext,
		MoveLast,
		Save,
		Undo,
		Help,
		Language,
		Exit,
		Refresh
	}
}
