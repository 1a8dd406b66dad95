// Stand-in for Telerik UI for WPF (GridView): a cell of a RadGridView, and the toggle button of its cells.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>One cell: shows what its column makes for the row item, and that item's bound value.</summary>
    public class GridViewCell : ContentControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(object), typeof(GridViewCell));

        static GridViewCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewCell), new FrameworkPropertyMetadata(typeof(GridViewCell)));
        }

        public GridViewCell()
        {
            Focusable = true;
            BorderBrush = SystemColors.ControlLightBrush;
            BorderThickness = new Thickness(0, 0, 1, 1);
            Background = Brushes.Transparent;
        }

        /// <summary>The column the cell belongs to.</summary>
        public GridViewColumn Column { get; private set; }

        /// <summary>The row the cell belongs to.</summary>
        public GridViewRowItem ParentRow { get; private set; }

        /// <summary>The value of the column's bound member for the row item.</summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        internal bool IsInEditMode { get; private set; }

        internal void Initialize(GridViewRowItem row, GridViewColumn column, object item)
        {
            ParentRow = row;
            Column = column;
            SetBinding(VisibilityProperty, new Binding(nameof(GridViewColumn.IsVisible)) { Source = column, Converter = new BooleanToVisibilityConverter() });
            if (column is GridViewBoundColumnBase bound && bound.DataMemberBinding != null)
            {
                SetBinding(ValueProperty, bound.DataMemberBinding);
            }
            Content = column.CreateCellElement(this, item);
        }

        /// <summary>Swaps in the column's editor, if it has one.</summary>
        internal bool BeginEdit()
        {
            if (IsInEditMode)
            {
                return true;
            }
            var editor = Column?.CreateCellEditElement(this, ParentRow?.Item);
            if (editor == null)
            {
                return false;
            }
            IsInEditMode = true;
            Content = editor;
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => editor.Focus()));
            return true;
        }

        /// <summary>Leaves editing: the editor's binding has written its value; the cell shows it again.</summary>
        internal void EndEdit()
        {
            if (IsInEditMode)
            {
                (Content as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                IsInEditMode = false;
                Content = Column.CreateCellElement(this, ParentRow?.Item);
            }
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue)
            {
                (ParentRow as GridViewRow)?.GridViewDataControl?.OnCellFocused(this);
            }
            else
            {
                EndEdit();
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!IsKeyboardFocusWithin)
            {
                Focus();
            }
            if (Column != null && (Column.EditTriggers & GridViewEditTriggers.CellClick) != 0)
            {
                BeginEdit();
            }
        }
    }

    /// <summary>The toggle button shown in grid cells (for example to open row details).</summary>
    public class GridViewToggleButton : ToggleButton
    {
    }
}
