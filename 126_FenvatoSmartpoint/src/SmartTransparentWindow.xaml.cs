/*
 * Wires up parts of the window's template once the window has loaded. The element named
 * PART_Border starts a window drag on a left mouse press, and the PART_Title text block receives
 * the Title field. The Close command is bound here and is always allowed to run. The lookups wait
 * for Loaded because Template.FindName only finds parts after the template has been applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint
{
    public partial class SmartTransparentWindow : Window
    {
        /// <summary>
        /// Read once, when the window loads, and copied into PART_Title, so later changes do not
        /// reach the displayed text.
        /// </summary>
        public string Title;

        public SmartTransparentWindow()
        {
            InitializeComponent();

            //Add commands

            CommandBinding Close = new CommandBinding(ApplicationCommands.Close, CloseExecute, CanClose);
            this.CommandBindings.Add(Close);
            this.Loaded += new RoutedEventHandler(SmartTransparentWindow_Loaded);
        }



        private void SmartTransparentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //Set Dragging

            Border border = (Border)Template.FindName("PART_Border", this);
            if (border != null)
            {
                border.MouseLeftButtonDown += delegate(object s, MouseButtonEventArgs args)
                {
                    try
                    {
                        // DragMove throws InvalidOperationException unless the left button is
                        // down, so this check and the catch below cover a release before or during
                        // the move.
                        if (Mouse.LeftButton == MouseButtonState.Pressed)
                        {
                            this.DragMove();
                        }
                    }
                    catch (InvalidOperationException DragExc)
                    {
                        Tracing.LogWarning("The left mouse button was released while the window was moving. On SmartTransparentWindow.xaml.cs " + DragExc.ToString());
                    }
                };
            }

            //Set title

            TextBlock titleCtrl = (TextBlock)Template.FindName("PART_Title", this);
            if (titleCtrl != null)
            {
                titleCtrl.Text = this.Title;
            }
        }

    

        private void CloseExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void CanClose(object sender, CanExecuteRoutedEventArgs e)
        {
            // Closing is never blocked.
            e.CanExecute = true;
        }
    }
}
