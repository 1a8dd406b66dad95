/*
 * Blocks on a task while the WPF dispatcher keeps processing messages, so queued UI work still
 * runs during the wait.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;


namespace Fenvato.TravelData.HostAccess
{
    public static class ExtensionMethods
    {
         
        public static void WaitWithPumping(this Task task)
        {
            if (task == null) throw new ArgumentNullException("task");

            var nestedFrame = new DispatcherFrame();
            // The continuation stops the nested frame when the task finishes, so PushFrame
            // returns.
            var topTask = task.ContinueWith<bool>(_ => nestedFrame.Continue = false);
            
            

            Dispatcher.PushFrame(nestedFrame);
            // The task has finished here, and Wait rethrows any failure.
            task.Wait();
        }
    }
}
