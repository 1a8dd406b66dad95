using System;

namespace Fenvato.Smartpoint.Helpers.Exceptions
{
    /// <summary>
    /// This exception is thrown if a menu item can not be found
    /// </summary>
    [Serializable()]
    public class MenuItemNotFoundException : Exception
    {
        #region Constructors and Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemNotFoundException"/> class. 
        /// Constructor
        /// </summary>
        public MenuItemNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemNotFoundException"/> class
        /// </summary>
        /// <param name="message">The message.</param>
        public MenuItemNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemNotFoundException"/> class
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The exception inner.</param>
        public MenuItemNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemNotFoundException"/> class
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected MenuItemNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructors and Finalizers
    }
}
