/*
 * Tests the relay command, property-change notification in both view model bases, and the
 * notification lists of ViewModelBase. Each test builds its own objects, so no state is shared
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.Validations;
using Fenvato.MvvmHelper.ViewModels;
using Xunit;

namespace Fenvato.Tests.Shared
{
    public class MvvmHelperTests
    {
        /// <summary>
        /// Raises its change with a literal name while PanelViewModel uses nameof; both must reach
        /// PropertyChanged the same way.
        /// </summary>
        private class ItemViewModel : SimpleViewModelBase
        {
            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; OnPropertyChanged("Name"); }
            }
        }

        private class PanelViewModel : ViewModelBase
        {
            private bool isBusy;

            public bool IsBusy
            {
                get { return isBusy; }
                set { isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
            }
        }

        [Fact]
        public void Relay_command_runs_its_action_with_the_parameter_when_its_predicate_allows()
        {
            var received = new List<object>();
            // The predicate rejects only "no"; the cast means it expects a string parameter.
            var command = new RelayCommand(p => received.Add(p), p => (string)p != "no");

            Assert.True(command.CanExecute("yes"));
            Assert.False(command.CanExecute("no"));
            command.Execute("yes");

            Assert.Equal(new object[] { "yes" }, received);
            // A command built without a predicate can always execute, even with null; a null
            // action is refused at construction.
            Assert.True(new RelayCommand(p => { }).CanExecute(null));
            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
        }

        [Fact]
        public void View_models_raise_property_changed_for_the_property_named()
        {
            var changed = new List<string>();
            var item = new ItemViewModel();
            item.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            var panel = new PanelViewModel();
            panel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            item.Name = "LHR";
            panel.IsBusy = true;

            // One event per set, in the order of the sets, named by what each setter passes.
            Assert.Equal(new[] { "Name", "IsBusy" }, changed);
        }

        [Fact]
        public void A_keyed_warning_replaces_the_one_with_its_key_and_clearing_empties_every_list()
        {
            var panel = new PanelViewModel();

            panel.AddWarningMessage("Bag applied", true, ErrorCode.APPLICABLE_ANCILLARY_SELECTED_FOR_ALL_TRAVELER, "Bag2");
            // Same code and key "Bag2" as the warning above, so it replaces that warning and only
            // "Bag removed" is left for the key.
            panel.AddWarningMessage("Bag removed", true, ErrorCode.APPLICABLE_ANCILLARY_SELECTED_FOR_ALL_TRAVELER, "Bag2");
            panel.AddWarningMessage("Review pending", string.Empty, false);
            // Warnings without a key are never merged: the same text added twice gives two
            // entries.
            panel.AddWarningMessage("Review pending", string.Empty, false);
            panel.AddErrorMessage("Sign on failed", "");
            panel.AddSuccessMessage("Password changed");

            Assert.Equal(new[] { "Bag removed", "Review pending", "Review pending" },
                panel.WarningMessages.Select(m => m.Message));
            Assert.Single(panel.ErrorMessages);

            // One call empties the error, warning and success lists alike.
            panel.ClearNotifications();

            Assert.Empty(panel.ErrorMessages);
            Assert.Empty(panel.WarningMessages);
            Assert.Empty(panel.SuccessMessages);
        }
    }
}
