/*
 * ComboBox whose arrow, page and Enter keys move a focus index of its own through the dropdown
 * instead of the default navigation. OnPreviewKeyDown runs HandleDropdownKeysNavigation first.
 * That method changes lastFocusedItemIndex, wraps it round the ends, and moves focus to the
 * element GetComboBoxItemByIndex returns for that index. Navigation depends on
 * GetComboBoxItemByIndex and ComboBoxScrollViewer being set by the owner. Opening or closing the
 * dropdown resets the index to -1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    ///     Модифицированный ComboBox с кастомным keyboard dropdown navigation
    /// </summary>
    public class KeyControlComboBox : ComboBox
    {
        /// <summary>
        /// Index of the item focus was last moved to. It is reset to -1 whenever the dropdown opens
        /// or closes, so the first Down lands on index 0.
        /// </summary>
        private int lastFocusedItemIndex;

        /// <summary>
        /// Инициализация контрола
        /// </summary>
        public KeyControlComboBox()
        {
            this.CloseDropDownOnEnter = true;
            this.DropDownOpened += this.ComboBoxDropDownOpened;
            this.DropDownClosed += this.ComboBoxDropDownClosed;
        }

        /// <summary>
        /// Событие вызывается когда нажимается клавиша Enter
        /// </summary>
        public event Action<int, FrameworkElement> ComboBoxItemEnterPress;

        /// <summary>
        /// Происходит когда изменился выбранный элемент с помощью клавиш-навигации
        /// </summary>
        public event Action KeySelectionChanged;

        /// <summary>
        ///     Получение компонента элемента ComboBox'a по индексу
        /// </summary>
        public Func<int, FrameworkElement> GetComboBoxItemByIndex { get; set; }

        /// <summary>
        ///     Отображение прокручиваемой области ComboBox'а.
        /// </summary>
        public ScrollViewer ComboBoxScrollViewer { get; set; }

        /// <summary>
        /// Когда заполняется свойство CustomItemsCount, при навигации берется заданное кол-во элементов вместо
        /// количества элементов ComboBox'а.
        /// </summary>
        public int? CustomItemsCount { get; set; }

        /// <summary>
        ///     Закрывать выпадающий список при нажатии Enter
        /// </summary>
        public bool CloseDropDownOnEnter { get; set; }

        /// <summary>
        /// Сбросить внутренние переменные-заглушки для листания элементов
        /// </summary>
        public void ResetDropdownKeysNavigation(int selectionResetIndex = -1)
        {
            // Also clears the focused element of this combo box's focus scope.
            this.lastFocusedItemIndex = selectionResetIndex;
            FocusManager.SetFocusedElement(this, null);
        }


        /// <summary>
        /// Установить выбор элементов на заданный индекс.
        /// </summary>
        public void SetSelectionTo(int index)
        {
            // Moves focus only when the callback returns an element; otherwise
            // lastFocusedItemIndex is left unchanged.
            FrameworkElement newFocus = this.GetComboBoxItemByIndex(index);
            if (newFocus != null)
            {
                this.lastFocusedItemIndex = index;
                FocusManager.SetFocusedElement(this, newFocus);
                newFocus.BringIntoView();
            }
        }

        /// <inheritdoc />
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Runs in the preview phase, so a key marked handled here does not reach the base
            // ComboBox's key handling.
            this.HandleDropdownKeysNavigation(e);
            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        private void ComboBoxDropDownOpened(object sender, EventArgs e)
        {
            this.ResetDropdownKeysNavigation();
        }

        private void ComboBoxDropDownClosed(object sender, EventArgs e)
        {
            this.ResetDropdownKeysNavigation();
        }

        /// <summary>
        ///     Обработка нажатий стрелок на элементы выпадающего списка выбора
        /// </summary>
        private void HandleDropdownKeysNavigation(KeyEventArgs keyArgs)
        {
            // Snapshot taken before the switch; only a changed index moves focus and marks the key
            // handled.
            int lastFocusedIndex = this.lastFocusedItemIndex;
            FrameworkElement firstItem = this.GetComboBoxItemByIndex(0);
            if (firstItem == null)
            {
                return;
            }

            // Items per page is the viewport height divided by the first item's height, truncated:
            // a 200-pixel viewport with 24-pixel items gives 8.
            int elementsOnPage = (int)(this.ComboBoxScrollViewer.ViewportHeight / firstItem.ActualHeight);
            // CustomItemsCount, when set, replaces the item count for the Enter range check and
            // for wrap-around.
            int itemsCount = this.CustomItemsCount ?? this.Items.Count;
            switch (keyArgs.Key)
            {
                case Key.Down:
                    // Down or Up on a closed combo box opens the dropdown as well as moving the
                    // index.
                    if (!this.IsDropDownOpen)
                    {
                        this.IsDropDownOpen = true;
                    }

                    this.lastFocusedItemIndex++;
                    break;
                case Key.Up:
                    if (!this.IsDropDownOpen)
                    {
                        this.IsDropDownOpen = true;
                    }

                    this.lastFocusedItemIndex--;
                    break;
                // PageDown and PageUp jump by a page without opening the dropdown.
                case Key.Next:
                    this.lastFocusedItemIndex += elementsOnPage;
                    break;
                case Key.Prior:
                    this.lastFocusedItemIndex -= elementsOnPage;
                    break;
                case Key.Enter:
                    // Enter reports the focused item only when the dropdown is open and the index
                    // is in range.
                    if (this.IsDropDownOpen
                        && this.lastFocusedItemIndex >= 0 && this.lastFocusedItemIndex < itemsCount)
                    {
                        FrameworkElement item = this.GetComboBoxItemByIndex(this.lastFocusedItemIndex);
                        this.ComboBoxItemEnterPress?.Invoke(this.lastFocusedItemIndex, item);
                        // Marking the key handled keeps Enter from the base ComboBox's handling
                        // when the dropdown is meant to stay open.
                        if (!this.CloseDropDownOnEnter)
                        {
                            keyArgs.Handled = true;
                        }
                    }

                    break;
            }

            if (lastFocusedIndex != this.lastFocusedItemIndex)
            {
                // KeySelectionChanged fires before wrap-around, so its handlers run while the
                // index may still be out of range.
                this.KeySelectionChanged?.Invoke();
                // Out-of-range indices wrap rather than clamp. With 5 items, Down from 4 gives 0
                // and Up from 0 gives 4. A PageDown of 8 from 3 gives 11, which also becomes 0.
                if (this.lastFocusedItemIndex < 0)
                {
                    this.lastFocusedItemIndex = itemsCount - 1;
                }

                if (this.lastFocusedItemIndex >= itemsCount)
                {
                    this.lastFocusedItemIndex = 0;
                }

                this.SetSelectionTo(this.lastFocusedItemIndex);
                keyArgs.Handled = true;
            }
        }
    }
}
