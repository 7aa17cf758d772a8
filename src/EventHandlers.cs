/*
 * Declares the delegate types for the controls' events; each takes a sender and one args class.
 * The dg-prefixed grid variants reuse the box events' args classes: CheckOutEventArgs,
 * CheckInEventArgs and WinBeforeSelectEventArgs.
 */
using System;

namespace ObdaLin.Controls
{
	public delegate void LoadBlockEventHandler(object sender, LoadBlockEventArgs e);
	public delegate void SaveRowEventHandler(object sender, SaveRowEventArgs e);
	public delegate void BeforeActionEventHandler(object sender, BeforeActionEventArgs e);
	public delegate void BrowerChangeEventHandler(object sender, BrowerChangeEventArgs e);
	public delegate void CancelEditEventHandler(object sender, CancelEditEventArgs e);
	public delegate void BeforeDataDeleteEventHandler(object sender, BeforeDataDeleteEventArgs e);
	public delegate void AfterDataDeleteEventHandler(object sender, AfterDataDeleteEventArgs e);
	public delegate void AfterDataDoSureEventHandler(object sender, AfterDataDoSureEventArgs e);
	public delegate void CheckOutEventHandler(object sender, CheckOutEventArgs e);
	public delegate void CheckInEventHandler(object sender, CheckInEventArgs e);
	public delegate void WinBeforeSelectEventHandler(object sender, WinBeforeSelectEventArgs e);
	/// <summary>
	/// This has the same signature as CheckOutEventHandler but is a distinct type. One method can
	/// handle both, but an instance of one delegate type cannot be assigned to the other.
	/// </summary>
	public delegate void dgCheckOutEventHandler(object sender, CheckOutEventArgs e);
	public delegate void dgCheckInEventHandler(object sender, CheckInEventArgs e);
	public delegate void dgWinBeforeSelectEventHandler(object sender, WinBeforeSelectEventArgs e);
	public delegate void dgRowChangedEventHandler(object sender, RowChangedEventArgs e);
	public delegate void FunButtonsEventHandler(object sender, FunButtonsEventArgs e);
	public delegate void FunMenusEventHandler(object sender, FunMenusEventArgs e);
}
