namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// A unit of work queued on an <see cref="IInvokeJobHandler"/> and run on its worker thread.
	/// </summary>
	internal interface IInvokeJob
	{
		void DoExecute();
	}
}
