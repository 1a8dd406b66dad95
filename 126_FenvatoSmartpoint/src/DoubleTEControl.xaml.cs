namespace Fenvato.Smartpoint
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for DoubleTeControl.xaml
    /// </summary>
    public partial class DoubleTEControl : UserControl
    {
        /// <summary>
        /// The variable to switch the up and down keys
        /// </summary>
        private bool toggleUpTE = true;

        /// <summary>
        /// The variable to switch the up and down keys
        /// </summary>
        private bool toggleDownTE = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleTEControl"/> class.
        /// </summary>
        public DoubleTEControl()
        {
            // These bindings live on this control, so the shortcuts only act while keyboard focus
            // is inside it.
            this.InitializeComponent();

            //Add commands
            CommandBinding upTE = new CommandBinding(SmartpointCommands.UpTE, this.UpTEExecute);
            CommandBinding downTE = new CommandBinding(SmartpointCommands.DownTE, this.DownTEExecute);

          
            this.CommandBindings.Add(upTE);
            this.CommandBindings.Add(downTE);
    

            //Add InputBindings
            InputBinding UpTEKey = new InputBinding(SmartpointCommands.UpTE, SmartpointCommands.UpTE.InputGestures[0]);
            InputBinding DownTEKey = new InputBinding(SmartpointCommands.DownTE, SmartpointCommands.DownTE.InputGestures[0]);

            this.InputBindings.Add(UpTEKey);
            this.InputBindings.Add(DownTEKey);
        }

        /// <summary>
        /// The DependencyProperty that holds the parent Smartpoint window
        /// </summary>
        public static readonly DependencyProperty ParentSmartpointContainerProperty =
        DependencyProperty.Register("ParentSmartpointContainer", typeof(CloseableTabItem), typeof(DoubleTEControl));

        /// <summary>
        /// Gets or sets ParentSmartpointContainer.
        /// A property wrapper for the ParentSmartpointContainer dependency property:
        /// </summary>
        public CloseableTabItem ParentSmartpointContainer
        {
            get { return (CloseableTabItem)GetValue(ParentSmartpointContainerProperty); }
            set { this.SetValue(ParentSmartpointContainerProperty, value); }
        }

        /// <summary>
        /// Handles the tools click of the bottom toolbar.
        /// </summary>
        private void _bottomTE_ToolbarToolsClicked(object sender, EventArgs e)
        {
            MessageBox.Show("Bottom TEControl menu event not implemented");
        }

        /// <summary>
        /// Handles the tools click of the top toolbar.
        /// </summary>
        private void _topTE_ToolbarToolsClicked(object sender, EventArgs e)
        {
            MessageBox.Show("Top TEControl menu event not implemented");
        }

        /// <summary>
        /// Position logic to expand TE1 when TE2 is expanded.
        /// </summary>
        private void DoubleTEContainer_Expanded(object sender, RoutedEventArgs e)
        {
            //We found which TE opened. Now we find the parent UserControl.
            TEToolBar teToolbar = e.OriginalSource as TEToolBar;

            // OriginalSource is the toolbar that raised the bubbling event. Its nearest TEControl
            // ancestor is the pane to reposition.
            TEControl parentTeControl = (TEControl)App.UIHelper.LookForParentTypeInLogicalTree<TEControl>(teToolbar);
            
            //Position users
            App.UIHelper.ExpandTEcontrol(parentTeControl);
        }

        /// <summary>
        /// Position logic to collapse the TE whose toolbar was collapsed.
        /// </summary>
        private void DoubleTEContainer_Collapsed(object sender, RoutedEventArgs e)
        {
            //We found which TE closed. Now we find the parent UserControl.
            TEToolBar teToolbar = e.OriginalSource as TEToolBar;

            TEControl parentTeControl = (TEControl)App.UIHelper.LookForParentTypeInLogicalTree<TEControl>(teToolbar);
            
            //Position users
            App.UIHelper.CollapseTEControl(parentTeControl);
        }

        /// <summary>
        /// Executes when the user enters "Shift+Up"
        /// </summary>
        private void UpTEExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Index 0 is the top pane and index 1 the bottom pane. ParentSmartpointContainer must
            // be set and hold at least two panes, or this throws.
            TEControl TopTEControl = this.ParentSmartpointContainer.SmartpointChildControls[0];
            TEControl BottomTEControl = this.ParentSmartpointContainer.SmartpointChildControls[1];

            // The flag starts true, so the first Up press collapses the bottom pane and the next
            // one re-expands the top. Up and Down keep separate flags: Up then Down collapses the
            // bottom pane and then the top pane.
            if (!this.toggleUpTE)
            {
                //We have to make TopTEControl expanded
                App.UIHelper.ExpandTEcontrol(TopTEControl);
                this.toggleUpTE = true;
            }
            else
            {
                //Toggle
                App.UIHelper.CollapseTEControl(BottomTEControl);
                this.toggleUpTE = false;
            }

            // The number fades from opacity 1 to 0 over one second and stays Visible at opacity 0.
            // Each press restarts the fade from 1.
            this.TopTENumber.Visibility = Visibility.Visible;

            //Apply animation
            Storyboard AnimateNumber = (Storyboard)this.FindResource("AnimateNumber");
            AnimateNumber.Begin(this.TopTENumber);


            //Bring focus to the ctrl that is not collapsed
            var SmartRichTextBox = TopTEControl.TerminalRTB;
            SmartRichTextBox.Focus();
            Keyboard.Focus(SmartRichTextBox);

        }

        /// <summary>
        /// Executes when the user enters "Shift+Down"
        /// </summary>
        private void DownTEExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Mirror of UpTEExecute, with the roles of the top and bottom panes swapped.
            TEControl TopTEControl = this.ParentSmartpointContainer.SmartpointChildControls[0];
            TEControl BottomTEControl = this.ParentSmartpointContainer.SmartpointChildControls[1];

            if (!this.toggleDownTE)
            {
                //We have to make bottom expanded
                App.UIHelper.ExpandTEcontrol(BottomTEControl);
                this.toggleDownTE = true;
            }
            else
            {
              
                //Toggle
                App.UIHelper.CollapseTEControl(TopTEControl);
                this.toggleDownTE = false;
            }

            this.BottomTENumber.Visibility = Visibility.Visible;

              //Apply animation
            Storyboard AnimateNumber = (Storyboard)this.FindResource("AnimateNumber");
            AnimateNumber.Begin(this.BottomTENumber);

            //Bring focus to the ctrl that is not collapsed
            var SmartRichTextBox = BottomTEControl.TerminalRTB;
            SmartRichTextBox.Focus();
            Keyboard.Focus(SmartRichTextBox);
        }
    }
}
