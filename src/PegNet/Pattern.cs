namespace PegNet {
	/// <summary>
	/// Terminal pattern match pointer.
	/// </summary>
	/// <param name="subject">The pattern subject.</param>
	/// <param name="offset">The 0-based subject position where matching will start at.</param>
	/// <returns>-1 if terminal pattern fails to match at given offset.
    ///     <para>Any significant positive integer else, of arbitrary meaning.</para>
	/// </returns>
	public delegate int TerminalPatternMatchFunc (string subject, int offset);

    /// <summary>
    /// Normal is 0, so a style never assigned is Normal; the rest follow as 1 to 4.
    /// </summary>
    internal enum PatternStyle { Normal = 0, Rewind, MatchTimeMaster, MatchTime, Dynamic };
}
