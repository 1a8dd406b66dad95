namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using System.Threading.Tasks;
    using System.Windows.Threading;

    /// <summary>
    /// Waits for a task on the UI thread without blocking its messages: the dispatcher keeps
    /// running the window's work (and the WebView2 callbacks) until the task has ended.
    /// </summary>
    internal static class TaskExtensions
    {
        internal static void WaitWithPumping(this Task task)
        {
            var frame = new DispatcherFrame();
            task.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
            Dispatcher.PushFrame(frame);
        }
    }
}
