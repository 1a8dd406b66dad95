/*
 * Holds the display and connection settings for one terminal: title, font family, size and weight,
 * width resizing, connection type, primary and secondary cryptic language, and a keyboard mapping.
 * The partial class is mostly plain properties. Its only behaviour is that assigning
 * KeyboardMapping raises KeyboardMappingChanged with the SmartpointUserControl field as the
 * sender.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Fenvato.Smartpoint.Controls;
using System.ServiceModel;
using System.Windows.Media.Effects;
using System.Windows.Threading;


namespace Fenvato.Smartpoint.Common
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    public partial class TerminalConfiguration
    {
        /// <summary>
        /// This public field is used here only as the sender of KeyboardMappingChanged. If it is
        /// still null, handlers receive a null sender.
        /// </summary>
        public SmartpointUserControl SmartpointUserControl;
        public TerminalConfiguration()
        {
        }

        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private FontFamily font;
        public FontFamily Font
        {
            get { return font; }
            set { font = value; }
        }
        private double size;
        public double Size
        {
            get { return size; }
            set { size = value; }
        }
        private FontWeight fontWeight;
        public FontWeight FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; }
        }

        private bool allowWidthResize;
        public bool AllowWidthResize
        {
            get { return allowWidthResize; }
            set { allowWidthResize = value; }
        }

        //-- IsInSwitchableMode configuration
        private bool isInSwitchableMode = false;
        /// <summary>
        /// Starts false and can be changed only from within this assembly.
        /// </summary>
        public bool IsInSwitchableMode
        {
            get
            {
                return isInSwitchableMode;
            }
            internal set
            {
                isInSwitchableMode = value;
            }
        }

        /// <summary>
        /// Returns Title, so anything that shows this object as text shows its title, or null when
        /// no title is set.
        /// </summary>
        public override string ToString()
        {
            return this.Title;
        }
        public ConnectionType ConnectionType { get; set; }
        public string PrimaryCrypticLanguage { get; set; }
        public string SecondaryCrypticLanguage { get; set; }

        KeyboardMapping keyboardMapping = null;

        public KeyboardMapping KeyboardMapping
        {
            get { return keyboardMapping; }
            // The event fires on every assignment, including null or the same mapping again. Its
            // sender is SmartpointUserControl, not this configuration.
            set
            {
                keyboardMapping = value;
                if (KeyboardMappingChanged != null)
                {
                    KeyboardMappingChanged(SmartpointUserControl, new EventArgs());
                }
            }
        }
        public event EventHandler<EventArgs> KeyboardMappingChanged;
    }
}
