/*
 * Log levels numbered from None (0) to All (5), with Info sharing Log's value of 4.
 */
using System;

public enum ECLogLevel
{
	None,
	Exception,
	Error,
	Warning,
	Log,
	Info = Log,
	/// <summary>
	/// Takes 5, one past Info, because Info reuses Log's value.
	/// </summary>
	All
}
