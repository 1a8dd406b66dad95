using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    /// Holds one function key's description and assignment, and raises change notifications for
    /// both.
    /// </summary>
    public class PKey : INotifyPropertyChanged
    {
        private string _description;

        // An unassigned key (a default key the PKeys file leaves out) holds an empty assignment,
        // as the editor's Clear leaves it, so pressing it does nothing.
        private string _assignment = string.Empty;

        public PKey()
        {
            TerminalEntries = new Collection<string>();
        }

        public PKeyType Type { get; set; }

        public string Name { get; set; }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                // The handler is copied before the null check so that a subscriber leaving between
                // the check and the call cannot cause a null reference.
                var copyEvent = PropertyChanged;
                if (copyEvent != null)
                {
                    copyEvent(this, new PropertyChangedEventArgs("Description"));
                }
            }
        }

        public Collection<string> TerminalEntries { get; set; }

        public string Assignment
        {
            get
            {
                return _assignment;
            }
            set
            {
                _assignment = value;
                var copyEvent = PropertyChanged;
                if (copyEvent != null)
                {
                    copyEvent(this, new PropertyChangedEventArgs("Assignment"));
                }
            }
        }

        /// <summary>
        /// Builds the shortcut from Name (see <see cref="ReadKey"/>); null when Name names no key.
        /// </summary>
        internal KeyGesture GetKeyGesture()
        {
            Key key;
            ModifierKeys modifiers;
            // A KeyGesture without Ctrl or Alt is accepted only for function keys, so the Sleep
            // fallback with no modifiers or with Shift alone may be rejected by the KeyGesture
            // constructor.
            return ReadKey(out key, out modifiers) ? new KeyGesture(key, modifiers) : null;
        }

        /// <summary>
        /// Reads Name as a function key: the text before the first 'F' gives the modifiers, and
        /// the number after it gives the key, so "cSF5" gives Ctrl+Shift+F5. The default keys
        /// (Plugin.BuildDefaultPKeyCollection) are read the same way: "PF5" is F5, "%5"
        /// Shift+F5, "^5" Ctrl+Shift+F5 and "#CtrlF5" Ctrl+F5. False when Name names no key.
        /// </summary>
        internal bool ReadKey(out Key key, out ModifierKeys modifiers)
        {
            key = Key.Sleep;
            modifiers = ModifierKeys.None;
            // Split never returns an empty array, so the length check below never returns false;
            // a null Name throws here. A leading '%' or '^' stands before the number itself.
            string[] keys = Regex.Split(Name, "F|(?<=^[%^])");
            if (keys.Length == 0)
            {
                return false;
            }

            // An unknown prefix is ignored, so the modifiers stay at None.
            switch (keys[0])
            {
                case "":
                case "P":
                    modifiers = ModifierKeys.None;
                    break;
                case "c":
                case "#Ctrl":
                    modifiers = ModifierKeys.Control;
                    break;
                case "S":
                case "%":
                    modifiers = ModifierKeys.Shift;
                    break;
                case "cS":
                case "^":
                    modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    break;
            }

            if (keys.Length <= 1)
            {
                return false;
            }

            // Throws if the text after 'F' is not a number, for example when Name holds a second
            // 'F'; numbers outside 1 to 12 leave the key as Sleep.
            switch (int.Parse(keys[1], CultureInfo.InvariantCulture))
            {
                case 1:
                    key = Key.F1;
                    break;
                case 2:
                    key = Key.F2;
                    break;
                case 3:
                    key = Key.F3;
                    break;
                case 4:
                    key = Key.F4;
                    break;
                case 5:
                    key = Key.F5;
                    break;
                case 6:
                    key = Key.F6;
                    break;
                case 7:
                    key = Key.F7;
                    break;
                case 8:
                    key = Key.F8;
                    break;
                case 9:
                    key = Key.F9;
                    break;
                case 10:
                    key = Key.F10;
                    break;
                case 11:
                    key = Key.F11;
                    break;
                case 12:
                    key = Key.F12;
                    break;
            }

            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
