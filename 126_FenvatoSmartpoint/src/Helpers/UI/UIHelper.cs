using System;
using Fenvato.Smartpoint.Common;


namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// Container class for all the arguments that UIHelperArgs has.
    /// </summary>
    public class UIHelperArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether [full screen mode].
        /// </summary>
        /// <value><c>true</c> if [full screen mode]; otherwise, <c>false</c>.</value>
        public bool FullScreenMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UIHelperArgs"/> is handled.
        /// </summary>
        /// <value><c>true</c> if handled; otherwise, <c>false</c>.</value>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [native mode].
        /// </summary>
        /// <value><c>true</c> if [native mode]; otherwise, <c>false</c>.</value>
        public bool NativeMode { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public object Source { get; set; }

        /// <summary>
        /// Gets the panel.
        /// </summary>
        /// <value>The panel.</value>
        public Panels Panel { get; internal set; }

        /// <summary>
        /// Like Panel, this has an internal setter, so only this assembly sets it while outside
        /// handlers can only read it.
        /// </summary>
        public bool SingleClearScreen { get; internal set; }
    }

    /// <summary>
    /// Userdefined exceptions on the UI helper methods.
    /// </summary>
    public class UIHelperException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UIHelperException"/> class.
        /// </summary>
        public UIHelperException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIHelperException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public UIHelperException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIHelperException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public UIHelperException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
