namespace PegNet
{
	/// <summary>
	/// Designates a Pattern proxy object.
	/// </summary>
	public interface IPatternProxy
	{
		/// <summary>
		/// Proxy target.
		/// </summary>
		Pattern To { get; set; }

		/// <summary>
		/// Calling object.
		/// </summary>
		Pattern From { get; }
	}
}
