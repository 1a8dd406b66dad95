using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Enumerators;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Logging;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Represents the I/O area of the tabbed smartpoint application.
    /// This control is the wrapping control that contains two TE Controls
    /// </summary>
    [TemplatePart(Name = "PART_TopTENumber", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_bottomTEControl", Type = typeof(TEControl))]
    [TemplatePart(Name = "PART_TopTeControlRow", Type = typeof(RowDefinition))]
    [TemplatePart(Name = "PART_BottomTENumber", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_topTEControl", Type = typeof(TEControl))]
    [TemplatePart(Name = "PART_BottomTeControlRow", Type = typeof(RowDefinition))]

    public class DoubleTEControl : UserControl
    {

        #region DependencyProperties
        
        /// <summary>
        /// Defines the Text Entry Control that is the bottom/second teController.  
        /// </summary>
        public static readonly DependencyProperty BottomTEControlProperty =
            DependencyProperty.Register("BottomTEControl", typeof(TEControl), typeof(DoubleTEControl), new PropertyMetadata(null));

        /// <summary>
        /// Defines the Row Definition for Bottom TE Control.
        /// </summary>
        public static readonly DependencyProperty BottomTeControlRowHeightProperty =
            DependencyProperty.Register("BottomTeControlRowHeight", typeof(GridLength), typeof(DoubleTEControl), new PropertyMetadata(default(GridLength)));

        /// <summary>
        /// Defines the Text Entry Control that is the top/first TE Control 
        /// </summary>
        public static readonly DependencyProperty TopTEControlProperty =
            DependencyProperty.Register("TopTEControl", typeof(TEControl), typeof(DoubleTEControl), new PropertyMetadata(null));

        /// <summary>
        /// Defines the Row height of the Top TE Control. 
        /// </summary>
        public static readonly DependencyProperty TopTeControlRowHeightProperty =
            DependencyProperty.Register("TopTeControlRowHeight", typeof(GridLength), typeof(DoubleTEControl), new PropertyMetadata(default(GridLength)));


        #endregion
        
        #region Local Declaration

        internal bool toggleBar = true;

        private double splitScreenThreshold = 10;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="tabItem"></param>
        public DoubleTEControl(CloseableTabItem tabItem)
        {
            // Each instance gets a fresh identifier, so two wrappers are never told apart by this
            // value colliding.
            this.Guid = Guid.NewGuid();
            // The control is its own binding source, so template bindings such as the TE control
            // properties resolve against these members.
            this.DataContext = this;
            this.CloseableTabItem = tabItem;
            this.TopTEControl = new TEControl(this) { TEControlType = TEControlTypes.Top };
            this.BottomTEControl = new TEControl(this) { TEControlType = TEControlTypes.Bottom };
            // Each pane points at the other as its sibling; both links are set before either
            // control is used, so focus switching can move in both directions.
            this.TopTEControl.Sibling = this.BottomTEControl;
            this.BottomTEControl.Sibling = this.TopTEControl;
            // Only the bottom pane's resizing drives the splitter colour, because dragging the
            // splitter always changes the bottom height when either row changes.
            this.BottomTEControl.SizeChanged += BottomTeControlSizeChanged;
            // A newly built wrapper makes its top pane the current entry target, replacing
            // whatever pane was current before.
            UIHelper.Instance.CurrentTEControl = this.TopTEControl;
            // UpTE and DownTE move focus between the panes of this wrapper only, since the
            // handlers are bound on this control.
            this.CommandBindings.Add(new CommandBinding(SmartpointCommands.UpTE,
                        (x, e) => UIHelper.Instance.SetFocusToTopTEControl(this)));
            this.CommandBindings.Add(new CommandBinding(SmartpointCommands.DownTE,
                        (x, e) => UIHelper.Instance.SeFocusToBottomTEControl(this)));

            // Only the first gesture of each command is bound as a key input; any further gestures
            // defined on the command are not attached here.
            var gop = new InputBinding(SmartpointCommands.UpTE, SmartpointCommands.UpTE.InputGestures[0]);
            var gof = new InputBinding(SmartpointCommands.DownTE, SmartpointCommands.DownTE.InputGestures[0]);
            this.InputBindings.Add(gop);
            this.InputBindings.Add(gof);
        }      
        #endregion
        #region Properties

        /// <summary>
        /// SlitScreen Enable or Disbaled. This depends of if Top or Bottom TE are Visible or not.
        /// </summary>
        public bool IsSplitScreenEnabled
        {
            get
            {
                var topHeight = TopTEControl.ActualHeight;
                var bottomHeight = BottomTEControl.ActualHeight;

                // Equal heights count as split even when both are below the threshold, for example
                // both at 0 before layout. Otherwise both panes must be at least the threshold, 10
                // by default, so heights 10 and 300 count as split but 9 and 300 do not.
                if (topHeight == bottomHeight || topHeight >= SplitScreenThreshold && bottomHeight >= SplitScreenThreshold)
                {
                    return true;
                }              

                return false;
            }
        }


        /// <summary>
        /// If Top TE ActualHeight is Minimum allowed, SplitScreenThreshold represents this value.
        /// </summary>
        public double SplitScreenThreshold {
            // The threshold is a plain field, so changing it does not raise any property change or
            // refresh bindings.
            get {
                return this.splitScreenThreshold;
            }
            set {
                this.splitScreenThreshold = value;
            }
        }
        /// <summary>
        /// True if Top TE is Visible.
        /// </summary>
        public bool IsTopTEControlVisible
        {
            get
            {             
                // A pane below the threshold height counts as hidden even if it is still laid out;
                // with the default of 10, a height of 9.5 reads as not visible.
                return this.TopTEControl.ActualHeight >= this.SplitScreenThreshold;
            }
        }
               
       

        /// <summary>
        /// True if Bottom TE is Visible.
        /// </summary>
        public bool IsBottomTEControlVisible
        {
            get
            {               
                return this.BottomTEControl.ActualHeight >= this.SplitScreenThreshold;
            }
        }
        
        #endregion 


        #region LocalProperties

        /// <summary>
        /// Unique Id
        /// </summary>
        public Guid Guid
        {
            get;
            internal set;
        }

        /// <summary>
        /// Animate the number
        /// </summary>
        public Storyboard AnimateNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Change the color of the splitter to transparent
        /// </summary>
        public Storyboard ChangeColorSplitterTransparent
        {
            get;
            set;
        }

        /// <summary>
        /// Change the color of the splitter to Gray
        /// </summary>
        public Storyboard ChangeColorSplitter
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the LineNumber displayed when Top TE is Deactivated.
        /// </summary>
        internal TextBlock BottomTENumber
        {
            get; set;
        }

        /// <summary>
        /// Defines the Text Entry Control that is the bottom/second teController.  
        /// </summary>
        public TEControl BottomTEControl
        {
            get { return (TEControl)GetValue(BottomTEControlProperty); }
            set { SetValue(BottomTEControlProperty, value); }
        }

        /// <summary>
        /// Defines the Row Definition for Bottom TE Control.
        /// </summary>
        public RowDefinition BottomTeControlRow
        {
            get; set;
        }

        /// <summary>
        /// Defines the CloseableTabItem that holds this TEWrapper
        /// </summary>
        public CloseableTabItem CloseableTabItem
        {
            get;
            internal set;
        }

        /// <summary>
        /// Defines the Text Entry Control that is the top/first TE Control 
        /// </summary>
        public TEControl TopTEControl
        {
            get { return (TEControl)GetValue(TopTEControlProperty); }
            set { SetValue(TopTEControlProperty, value); }
        }

        /// <summary>
        /// Defines the Row height of the Top TE Control. 
        /// </summary>
        public RowDefinition TopTeControlRow
        {
            get; set;
        }

        /// <summary>
        /// Defines the LineNumber displayed when Top TE is Deactivated.
        /// </summary>
        internal TextBlock TopTENumber
        {
            get; set ;
        }

        #endregion

        #region Methods

        /// <summary>
        /// When complete apply the template for this control, use the default template, if none is specified
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must yield exactly two TE controls; any other count, or none, stops
            // template application with an exception.
            var teControls = this.GetTEControls();
            if (teControls == null || !(teControls.Count() == 2))
            {
                throw new ArgumentNullException("TopTEControl");
            }

            
            // The parts are looked up with "as" casts, so a missing or mistyped part leaves the
            // property null rather than failing here.
            this.TopTENumber = this.Template.FindName("PART_TopTENumber", this) as TextBlock;
            this.BottomTENumber = this.Template.FindName("PART_BottomTENumber", this) as TextBlock;
            this.TopTeControlRow = this.Template.FindName("PART_TopTeControlRow", this) as RowDefinition;
            this.BottomTeControlRow = this.Template.FindName("PART_BottomTeControlRow", this) as RowDefinition; ;
            // Animation for BottomTE Number
            this.AnimateNumber = this.FindResource("numberAnimation") as Storyboard;
            // Both splitter storyboards must exist in resources, because the size handler begins
            // one of them without checking for null.
            this.ChangeColorSplitterTransparent = this.FindResource("ChangeColorSplitterTransparent") as Storyboard;
            this.ChangeColorSplitter = this.FindResource("ChangeColorSplitter") as Storyboard;
        }
       

        private void BottomTeControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The splitter is coloured only while both rows have height. When either pane is
            // collapsed to zero it turns transparent, with the animation played on the bottom
            // number's text block.
            if (this.BottomTeControlRow.ActualHeight > 0 && this.TopTeControlRow.ActualHeight > 0)
            {
                this.ChangeColorSplitter.Begin(this.BottomTENumber);
            }
            else
            {
                this.ChangeColorSplitterTransparent.Begin(this.BottomTENumber);
            }
        }
        #endregion       
    }
}
