/*
 * Builds embedded Chromium browsers and the dialog windows that host them, and watches each page
 * load with a timeout. CreateCefWebBrowser starts the engine, wires the load events, hides the
 * context menu and can expose a .NET object to page script. CreateDialogWindowForCefSharp stacks
 * the content, an indeterminate progress bar and a hidden timeout panel in one grid. When the
 * browser raises Loaded, a one-shot 60-second timer starts. If the main frame finishes loading
 * first, the timer stops and the bar is hidden. Otherwise the browser is stopped and the timeout
 * panel is shown. The handlers share the grid and timer fields, which hold the most recently
 * created dialog grid and timer.
 */
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CefSharp;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    public class CefSharpHelper
    {
        /// <summary>
        /// Initialize the CefSharpHelper Instance
        /// </summary>
        private static readonly CefSharpHelper CefSharpHelperInstance = new CefSharpHelper();

        /// <summary>
        /// The grid of the last dialog built. The timeout, load-end and close handlers all look up
        /// their controls through it.
        /// </summary>
        private Grid grid;
        /// <summary>
        /// The current one-shot timeout timer. WebBrowser_Loaded replaces it and
        /// WebBrowser_FrameLoadEnd stops it.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// CefSharp instance to create NewCefWebBrowser or NewCefWindow
        /// </summary>
        public static CefSharpHelper Instance
        {
            get
            {
                return CefSharpHelperInstance;
            }
        }

        /// <summary>
        /// Initialize the CEF Engine
        /// </summary>
        public void InitializeCefEngine()
        {
            // Cef.Initialize may only run once per process, so later calls skip setup once the
            // engine is up.
            if (!Cef.IsInitialized)
            {
                var settings = new CefSharp.Wpf.CefSettings();
                // These Chromium switches turn off GPU acceleration and make the browser connect
                // directly instead of through a proxy.
                settings.CefCommandLineArgs.Add("disable-gpu", "1");
                settings.CefCommandLineArgs.Add("no-proxy-server", "1");
                CefSharp.Cef.Initialize(settings);
            }
        }

        /// <summary>
        /// Setup handler for loading and error for WebBrowser
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="objectToRegister">C# data to access JS code</param>
        /// <returns></returns>
        public CefSharp.Wpf.ChromiumWebBrowser CreateCefWebBrowser(string endPoint = "", object objectToRegister = null, bool allowDrop = false)
        {
            // The engine must be running before a ChromiumWebBrowser is constructed, so it is
            // started here on demand.
            InitializeCefEngine();
            var webBrowser = new CefSharp.Wpf.ChromiumWebBrowser();
            webBrowser.FrameLoadEnd += WebBrowser_FrameLoadEnd;
            webBrowser.Loaded += WebBrowser_Loaded;
            // Hands out a handler that empties every context menu, so right-click shows nothing.
            webBrowser.MenuHandler = new MenuHandler();
            // A blank or whitespace endpoint leaves the address unset, so no page loads until one
            // is assigned.
            if (!string.IsNullOrWhiteSpace(endPoint))
            {
                webBrowser.Address = endPoint;
            }

            if (objectToRegister != null)
            {
                // The object is registered synchronously (isAsync false), which in CefSharp relies
                // on WCF. With legacy binding on, page script can reach it as desktopData without
                // binding it first.
                CefSharpSettings.WcfEnabled = true;
                webBrowser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
                webBrowser.JavascriptObjectRepository.Register("desktopData", objectToRegister, false, BindingOptions.DefaultBinder);
            }
            webBrowser.AllowDrop = allowDrop;
            return webBrowser;
        }

        /// <summary>
        /// Setup a smart dialog window a progress time
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public ISmartDialogWindow CreateDialogWindowForCefSharp(string identifier, object content, string title, double width, double height, ResizeMode resizeMode = ResizeMode.NoResize)
        {
            ISmartDialogWindow dialog = UIHelper.Instance.CreateNewSmartDialogWindow(identifier);

            dialog.ResizeMode = resizeMode;
            dialog.Title = title;
            dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            dialog.WindowState = System.Windows.WindowState.Normal;

            // Size is applied only when both values are positive. For example, width 800 with
            // height 0 keeps the dialog's own default size.
            if (width > 0 && height > 0)
            {
                dialog.Height = height;
                dialog.Width = width;
            }

            RadProgressBar radProgress = CreateProgressBar();
            StackPanel timeOutMessageGroup = CreateTimeOutMessageGroup();

            // A single-cell grid overlays its children: the content fills it, the bar sits at the
            // bottom, and the collapsed message is centred. The timeout handler finds the browser
            // by searching this grid, so the content should be, or contain, the browser from
            // CreateCefWebBrowser.
            grid = new Grid();
            grid.Children.Add(content as UIElement);
            grid.Children.Add(radProgress);
            grid.Children.Add(timeOutMessageGroup);
            dialog.Content = grid;

            return dialog;
        }

        /// <summary>
        /// Create a RadProgressBar to indicate progress in task
        /// </summary>
        /// <returns></returns>
        private RadProgressBar CreateProgressBar()
        {
            var radProgress = new RadProgressBar()
            {

                VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                IsIndeterminate = true,
                Height = 10,
                Margin = new System.Windows.Thickness(5)
            };

            // Gives the bar the Windows 8 Telerik theme.
            StyleManager.SetTheme(radProgress, new Windows8Theme());

            return radProgress;
        }

        /// <summary>
        /// Create a timeout message to indicate progress in task
        /// </summary>
        /// <returns></returns>
        private StackPanel CreateTimeOutMessageGroup()
        {
            // The panel starts collapsed and is made visible only by ShowTimeOutMessageGroup. Its
            // text is filled in at that time from the window title.
            var timeoutMessageGroup = new StackPanel()
            {
                Visibility = System.Windows.Visibility.Collapsed,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new Thickness(5)
            };

            var timeoutMessage = new TextBlock()
            {
                Margin = new System.Windows.Thickness(10),
                FontSize = 20,
                HorizontalAlignment = HorizontalAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };

            var closeButton = new Button()
            {
                Content = Resources.BUTTON_CLOSE,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                Cursor = System.Windows.Input.Cursors.Hand
            };

            closeButton.Click += CloseButton_Click;

            timeoutMessageGroup.Children.Add(timeoutMessage);
            timeoutMessageGroup.Children.Add(closeButton);

            return timeoutMessageGroup;
        }

        /// <summary>
        /// Start timer so that in this interval, WebBrowser will be triggered load event if waiting more than interval
        /// </summary>
        /// <param name="interval"></param>
        private void StartTimeOutTimer(double interval = 60000)
        {
            // The interval is in milliseconds, so the default 60000 is 60 seconds. With AutoReset
            // off, Elapsed fires only once.
            timer = new System.Timers.Timer(interval);
            timer.AutoReset = false;
            // Elapsed is raised on a thread-pool thread rather than the UI thread, which is why
            // the handler marshals through the dispatcher.
            timer.Elapsed += (sender, e) =>
            {
                ShowTimeOutMessageGroup();
            };
            timer.Start();
        }

        /// <summary>
        /// When show the timeout message, stop loading page and display timeout message
        /// </summary>
        private void ShowTimeOutMessageGroup()
        {
            // Invoke blocks the timer thread until the UI-thread work is done, because the WPF
            // controls can only be touched there.
            UIHelper.Instance.MainWindow.Dispatcher.Invoke(() =>
            {
                var window = grid.Parent as Window;
                var radProgress = grid.FindVisualChildren<RadProgressBar>().FirstOrDefault();
                var webBrowser = grid.FindVisualChildren<CefSharp.Wpf.ChromiumWebBrowser>().FirstOrDefault();
                var timeOutMessageGroup = grid.FindVisualChildren<StackPanel>().FirstOrDefault();
                // A collapsed progress bar means the main frame has already finished loading, so
                // no timeout message is shown.
                if (window != null && webBrowser != null && timeOutMessageGroup != null && radProgress != null && radProgress.Visibility != Visibility.Collapsed)
                {
                    try
                    {

                        // The finally block swaps the UI to the message even if stopping the load
                        // throws.
                        webBrowser.Stop();
                    }
                    finally
                    {
                        webBrowser.Visibility = System.Windows.Visibility.Collapsed;
                        radProgress.Visibility = System.Windows.Visibility.Collapsed;
                        var timeOutMessage = timeOutMessageGroup.FindVisualChildren<TextBlock>().FirstOrDefault();
                        if (timeOutMessage != null)
                        {
                            // An empty title falls back to the default caption. For example, a
                            // window titled "" shows ERROR_TIME_OUT formatted with
                            // DEFAULT_CAPTION.
                            string caption = string.IsNullOrWhiteSpace(window.Title) ? Resources.DEFAULT_CAPTION : window.Title;
                            timeOutMessage.Text = string.Format(Resources.ERROR_TIME_OUT, caption);
                        }
                        timeOutMessageGroup.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            });
        }

        /// <summary>
        /// On WebBrowser load event
        /// </summary>
        private void WebBrowser_FrameLoadEnd(object sender, CefSharp.FrameLoadEndEventArgs e)
        {
            // FrameLoadEnd is raised for every frame, including iframes. Only the main frame
            // counts as the page having loaded.
            if (e.Frame.IsMain == true)
            {
                // Stopping the timer first keeps the timeout from firing after a successful load.
                timer.Stop();
                // CEF raises this event off the UI thread, so the progress bar is hidden through
                // the dispatcher.
                UIHelper.Instance.MainWindow.Dispatcher.Invoke(() =>
                {
                    var radProgress = grid.FindVisualChildren<RadProgressBar>().FirstOrDefault();
                    if (radProgress != null)
                    {
                        radProgress.Visibility = System.Windows.Visibility.Collapsed;
                    }
                });
            }
        }

        private void WebBrowser_KeyUp(object sender, KeyEventArgs e)
        {
            // F12 opens the Chromium developer tools for the browser that raised the key event.
            if (e.Key.ToString() == "F12")
            {
                var webbrowser = (sender as CefSharp.Wpf.ChromiumWebBrowser);
                webbrowser.ShowDevTools();
            }
        }

        /// <summary>
        /// On load
        /// </summary>
        private void WebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            //Wait browser load
            StartTimeOutTimer();
        }

        /// <summary>
        /// On click close button
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window that directly hosts the grid, if there is one.
            UIHelper.Instance.MainWindow.Dispatcher.Invoke(() =>
            {
                var window = grid.Parent as System.Windows.Window;
                if (window != null)
                {
                    window.Close();
                }
            });
        }
    }
}
