namespace PegNet {
	/// <summary>
	/// Judger used in match-time patterns.
	/// </summary>
	public interface IMatchTimeJudger {
		/// <summary>
		/// Method called inside the containing Pattern. If it returns true,
		/// the containing Pattern will be matched. If it returns false, the
		/// containing Pattern will fail.
		/// </summary>
		/// <param name="captorState">Capture currently looked up, current
		/// environment, stack depth.</param>
		/// <returns>Controls the containing Pattern capture: if it retuns
		/// false, the containing Pattern will fail.</returns>
		bool IsMatch (ICaptorState captorState);
	}
}
