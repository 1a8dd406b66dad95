using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;

namespace Fenvato.DesktopHelper
{
    //
    // Summary:
    // Provides data for the Fenvato.DesktopHelper.Windows32APIHelper.OnWindowsRectChanged
    // event.
    public class Windows32APIHelperArguments : EventArgs
    {
        public double OldWidth;
        public double OldHeight;
        public double OldX;
        public double OldY;

        public double NewWidth;
        public double NewHeight;
        public double NewX;
        public double NewY;
    }

	
    public class Windows32APIHelper : IDisposable
    {
        public IntPtr Handle { get; internal set; }

        //This event handler declaration and invokation could be
        //moved to a separate abstract class in order to have more
        //platform specific EventHandler implementation and invoke them
        //like standard event handling mechanism.
        static private EventHandler<Windows32APIHelperArguments> h;
        /// <summary>
        /// The timer and the handler list are static, shared by every instance. Only the first
        /// StartTimer call creates the timer, and that timer's Tick only ever checks the instance
        /// that created it.
        /// </summary>
        static private DispatcherTimer Timer = null;
        /// <summary>
        /// Lock-free add and remove: the delegate is rebuilt and swapped with CompareExchange, and
        /// the loop retries if another thread changed h at the same time.
        /// </summary>
        public static event EventHandler<Windows32APIHelperArguments> OnWindowsRectChanged
        {
            add
            {
                EventHandler<Windows32APIHelperArguments> current = h;
                EventHandler<Windows32APIHelperArguments> OriginalValue;
                do
                {
                    OriginalValue = current;
                    EventHandler<Windows32APIHelperArguments> comparand = (EventHandler<Windows32APIHelperArguments>)Delegate.Combine(OriginalValue, value);
                    current = Interlocked.CompareExchange<EventHandler<Windows32APIHelperArguments>>(ref h, comparand, OriginalValue);
                }
                while (current != OriginalValue);
            }
            remove
            {
                EventHandler<Windows32APIHelperArguments> current = h;
                EventHandler<Windows32APIHelperArguments> OriginalValue;
                do
                {
                    OriginalValue = current;
                    EventHandler<Windows32APIHelperArguments> comparand = (EventHandler<Windows32APIHelperArguments>)Delegate.Remove(OriginalValue, value);
                    current = Interlocked.CompareExchange<EventHandler<Windows32APIHelperArguments>>(ref h, comparand, OriginalValue);
                }
                while (current != OriginalValue);
            }
        }

        private Rect _NewRect;
        private Rect _OldRect;

        
		
        private const int WM_CLOSE = 0x10;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;

        public Windows32APIHelper(IntPtr wHandle)
        {
            if (wHandle == IntPtr.Zero)
            {
                throw new ArgumentException("The window handle can't be zero");
            }

            Handle = wHandle;
            // The starting position is saved here, so the first event reports a change measured
            // from construction time, not from StartTimer.
            _OldRect = GetWindowRect();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // With no subscribers, the window is not polled and _OldRect is not updated, so a
            // later subscriber gets a single event measured from the last saved position.
            if (Handle != IntPtr.Zero && h!=null)
            {
                _NewRect = GetWindowRect();
                // Rect.Equals compares both position and size, so a move and a resize each raise
                // the event.
                if (!_NewRect.Equals(_OldRect))
                {
                    Windows32APIHelperArguments a = new Windows32APIHelperArguments();
                    a.NewHeight = _NewRect.Height;
                    a.NewWidth = _NewRect.Width;
                    a.NewX = _NewRect.X;
                    a.NewY = _NewRect.Y;

                    a.OldHeight = _OldRect.Height;
                    a.OldWidth = _OldRect.Width;
                    a.OldX = _OldRect.X;
                    a.OldY = _OldRect.Y;

                    h(this, a);
                    // The saved position is updated only after handlers run, so a handler that
                    // throws leaves the old position and the same change is reported again on the
                    // next tick.
                    _OldRect = _NewRect;
                }
            }
       }

        /// <summary>
        /// Gets window rect from window's handle 
        /// </summary>
        /// <returns></returns>
        public Rect GetWindowRect()
        {
            // If the native call fails, the exception is thrown so the catch below can run. That
            // catch shuts down the whole WPF application and returns an empty Rect.
            try
            {
                Win32API.RECT r = new Win32API.RECT();

                if (!Win32API.GetWindowRect(Handle.ToInt32(), ref r))
                    throw new ArgumentNullException();

                // Native RECT stores edges; Rect needs width and height, e.g. Left 10, Right 110
                // gives width 100.
                return new Rect(
                    (double)r.Left,
                    (double)r.Top,
                    (double)r.Right - r.Left,
                    (double)r.Bottom - r.Top);
            }
            catch
            {
                //disable the displayshutdowndialog flag and call shutdown on the application
                Application.Current.Properties["ShowDialogAtShutdown"] = false;
                Application.Current.Shutdown();

                return new Rect();
            }
        }

        /// <summary>
        /// Stops observing the window
        /// </summary>
        public void Dispose()
        {
            // Stops the shared static timer, which stops the rectangle polling for every instance.
            // The timer is not set back to null, so a later StartTimer call does not restart it.
            if (Timer != null)
                Timer.Stop();
        }


        /// <summary>
        /// Gets the main window handle of a process from its name 
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public int GetWnd(string processName)
        {
            // With several processes of this name, the first one returned is used; its
            // MainWindowHandle can be zero if it has no main window.
            Process[] pArr = Process.GetProcessesByName(processName);

            if (pArr.Length == 0)
            {
                throw new ArgumentException("Process with name " + processName + " not running!");
            }

            return pArr[0].MainWindowHandle.ToInt32();
        }


        /// <summary>
        /// Gets foreground application handle.
        /// </summary>
        /// <returns></returns>
        public int GetForegroundWnd()
        {
            return Win32API.GetForegroundWindow();
        }

		#region operations
        /// <summary>
        /// Sends close message to the window with specific handle
        /// </summary>
        public void Close()
        {
            Win32API.SendMessage(Handle.ToInt32(), WM_CLOSE, 0, 0);
        }

        /// <summary>
        /// Sends the close message to the child windows of this window that have the title
        /// <paramref name="windowTitle"/> and the window class <paramref name="className"/>.
        /// </summary>
        public void CloseWindow(string windowTitle, string className)
        {
            foreach (WindowInfo window in new ChildWindows(Handle.ToInt32()).Collection)
            {
                if (window.Title == windowTitle && window.ClassName == className)
                {
                    Win32API.SendMessage(window.Handle, WM_CLOSE, 0, 0);
                }
            }
        }




        /// <summary>
        /// Minimizes the window with specific handle 
        /// </summary>
        public void Minimize()
        {
            Win32API.ShowWindow(Handle.ToInt32(), SW_SHOWMINIMIZED);
        }	

        /// <summary>
        /// Maximizes the window with specific handle 
        /// </summary>
        public void Maximize()
        {
            Win32API.ShowWindow(Handle.ToInt32(), SW_SHOWMAXIMIZED);
        }


        /// <summary>
        /// Normalizes the window with a selected handle 
        /// </summary>
        public void Normalize()
        {
            Win32API.ShowWindow(Handle.ToInt32(), SW_SHOWNORMAL);
        }

        #endregion

        /// <summary>
        /// Starts observing channel
        /// The observer can detect if the observable object(window) moves or changes size by periodically polling it.
        /// </summary>
        public void StartTimer()
        {
            if (Timer == null)
            {
                Timer = new DispatcherTimer();
                // TimeSpan(10000) is 10,000 ticks, which is 1 ms, so the poll rate depends on the
                // dispatcher.
                Timer.Interval = new TimeSpan(10000);
                Timer.Tick += Timer_Tick;
                Timer.Start();
            }
        }
        
    }
}
