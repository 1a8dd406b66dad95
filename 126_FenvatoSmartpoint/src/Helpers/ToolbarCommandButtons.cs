using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>A command a toolbar button offers, with its text.</summary>
    public class ToolbarCommandItem
    {
        public ToolbarCommandItem(ICommand command, string text)
        {
            this.Command = command;
            this.Text = text;
        }

        public ICommand Command { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>The commands a toolbar command button offers.</summary>
    public class ToolbarCommandsViewModel : SimpleViewModelBase
    {
        public ObservableCollection<ToolbarCommandItem> Commands { get; } = new ObservableCollection<ToolbarCommandItem>();

        /// <summary>Adds a command the button offers.</summary>
        public void LoadData(ICommand command, string text)
        {
            this.Commands.Add(new ToolbarCommandItem(command, text));
        }
    }

    /// <summary>
    /// A contextual toolbar button that offers the commands loaded into its view model: a click
    /// runs the only one, or lists them when there are several.
    /// </summary>
    public class ToolbarCommandButton : SmartContextualToolbarButton
    {
        protected ToolbarCommandButton(ObservableCollection<ToolbarCommandItem> commands)
        {
            var itemStyle = new Style(typeof(MenuItem));
            itemStyle.Setters.Add(new Setter(HeaderedItemsControl.HeaderProperty, new Binding("Text")));
            itemStyle.Setters.Add(new Setter(MenuItem.CommandProperty, new Binding("Command")));
            this.ContextMenu = new ContextMenu { ItemsSource = commands, ItemContainerStyle = itemStyle };
            this.Click += (s, e) =>
            {
                this.IsChecked = false;
                if (commands.Count == 1)
                {
                    if (commands[0].Command != null && commands[0].Command.CanExecute(null))
                    {
                        commands[0].Command.Execute(null);
                    }
                }
                else if (commands.Count > 1)
                {
                    this.ContextMenu.PlacementTarget = this;
                    this.ContextMenu.IsOpen = true;
                }
            };
        }
    }
}

namespace Fenvato.Smartpoint.Helpers.Filters
{
    /// <summary>The commands of the filter button.</summary>
    public class ButtonFiltersViewModel : ToolbarCommandsViewModel
    {
    }

    /// <summary>The filter button of the contextual toolbar.</summary>
    public class ButtonFiltersView : ToolbarCommandButton
    {
        public ButtonFiltersView()
            : this(new ButtonFiltersViewModel())
        {
        }

        private ButtonFiltersView(ButtonFiltersViewModel viewModel)
            : base(viewModel.Commands)
        {
            this.Content = "Filter";
            this.DataContext = viewModel;
        }
    }
}

namespace Fenvato.Smartpoint.Helpers.Maps
{
    /// <summary>The map commands of the map button, each for the terminal mode it maps.</summary>
    public class ButtonMapViewModel : ToolbarCommandsViewModel
    {
        /// <summary>Adds a map command the button offers.</summary>
        public void LoadData(ICommand command, string text, TerminalMode mode)
        {
            this.LoadData(command, text);
        }
    }

    /// <summary>The map button of the contextual toolbar.</summary>
    public class ButtonMapView : ToolbarCommandButton
    {
        public ButtonMapView()
            : this(new ButtonMapViewModel())
        {
        }

        private ButtonMapView(ButtonMapViewModel viewModel)
            : base(viewModel.Commands)
        {
            this.Content = "Map";
            this.DataContext = viewModel;
        }
    }
}
