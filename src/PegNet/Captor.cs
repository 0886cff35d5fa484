using System;
using PegNet;

namespace PegNet {

	#region ICaptor interface

	/// <summary>
	/// Capture behaviour specification. 'ChildEnvironment' is a free
	/// container for user-defined things which might pass-through capture from
	/// top-level Pattern to sub-Pattern.
	/// </summary>
	/// <remarks>PreProcess and PostProcess are guaranteed to be called the same
	/// number of time, unless an exception occurs during capture.</remarks>
	public interface ICaptor {

		/// <summary>
		/// Method invoked *before* being captured in derived pattern.
		/// </summary>
		/// <param name="captorState">Current capturing state: capture content,
		/// current environment and matching depth.</param>
		/// <returns>A new environment to use during capture on sub-pattern,
		/// if any, else null.</returns>
		object PreProcess (ICaptorState captorState);
		
		/// <summary>
		/// Method invoked *after* having been captured in derived pattern.
		/// </summary>
		/// <param name="captorState">Current capturing state: capture content,
		/// current environment and matching depth.</param>
		/// <param name="childEnvironment">The environment passed through during
		/// preprocess. If no new environment had been created during preprocess
		/// (i.e. PreProcess had returned null) childEnvironment is null.</param>
		/// <remarks>PreProcess and PostProcess are guaranteed to be called the
		/// same number of time, unless an exception occurs during capture.
		/// </remarks>
		void PostProcess (ICaptorState captorState, object childEnvironment);
	}
	#endregion
	
	/// <summary>
	/// CaptorState record.
	/// </summary>
	public interface ICaptorState {
		/// <summary>
		/// Current capture (between Pattern entry and Pattern exit).
		/// </summary>
		Substring Capture { get; }
		
		/// <summary>
		/// Current environment.
		/// </summary>
		object Environment { get; }
		
		/// <summary>
		/// Tag to be passed to IMatchResult.ProcessCapture
		/// </summary>
		object ProcessParam { get; }

		/// <summary>
		/// Current stack depth.
		/// </summary>
		int StackDepth { get; }

		/// <summary>
		/// Match-time dynamic Pattern specification method.
		/// </summary>
		/// <param name="dynamicPattern">Master dynamic pattern to be matched.</param>
		/// <param name="realPattern">Real pattern to be matched.</param>
		void SetMatchTimeDynamicPattern (Pattern dynamicPattern, Pattern realPattern);

	}
}
