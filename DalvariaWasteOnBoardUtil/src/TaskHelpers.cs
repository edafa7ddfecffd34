using System.Threading.Tasks; 
using System.Threading; 
using System;
using System.Runtime;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// Helper extension methods on Task.
	/// </summary>
	public static class TaskHelpers 
	{ 
	     /// <summary> 
	     /// Asynchronously supports task cancellation. 
	     /// Execution of the task is not affected. 
	     /// If cancelled, TaskCanceledException is raised upon cancellation token requested. 
	     /// </summary> 
	     /// <param name="task">Task to support cancellation on.</param> 
	     /// <param name="ct">Cancellation token.</param> 
	     /// <returns>Task that represents the async operation.</returns> 
	     public static async Task WithCancellation(this Task task, CancellationToken ct) 
	     { 
	          var tcsCancel = new TaskCompletionSource<bool>(); 

	          // If ct is already canceled, Register runs the callback at once and the method
	          // throws without waiting for task. Disposing the registration detaches the callback.
	          using (ct.Register(() => tcsCancel.TrySetCanceled())) 
	          { 
	               Task completed = await Task.WhenAny(task, tcsCancel.Task); 
	               if (completed == tcsCancel.Task) 
	                    throw new TaskCanceledException(tcsCancel.Task); 
	          } 
	     }
	}
}
