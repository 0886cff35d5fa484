namespace PegNet {
	/// <summary>
	/// Stores capture during matching, typically end of Pattern capture.
	/// </summary>
	public interface IMatchResult {
		/// <summary>
		/// Captured by terminal subject.
		/// </summary>
		int EndPosition { get; }

		/// <summary>
		/// Processes the capture.
		/// </summary>
		/// <param name="processParam">Tag passed through from the capture state.</param>
		void ProcessCapture (object processParam);
	}
}
