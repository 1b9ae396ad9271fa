/*
 * Runs a task without the caller awaiting it, passing any exception to an optional handler and
 * dropping it when there is no handler.
 */
using System;
using System.Threading.Tasks;

namespace Bill.Business.Utils.Extensions
{
	public static class TaskExtensions
	{
		public static async void FireAndForget(this Task task,
		Action<Exception> exceptionHandlerAction = null)
		{
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				if (exceptionHandlerAction == null)
				{
					return;
				}
				exceptionHandlerAction?.Invoke(ex);
			}
		}
	}
}
