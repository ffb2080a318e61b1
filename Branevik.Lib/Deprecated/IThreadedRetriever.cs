using System;

namespace Branevik.Lib.Deprecated
{
	/// <summary>
	/// Work run off the UI thread: whether the user cancelled it, or it failed and with what.
	/// </summary>
	public interface IThreadedRetriever
	{
		bool IsCanceled();

		bool HasError();

		Exception Error { get; }
	}
}
