/*
 * Defines an exception with no added members; its constructors only pass a message and inner
 * exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class KeywordNotFoundException : Exception
    {
        public KeywordNotFoundException() { }
        public KeywordNotFoundException(string message) : base(message) { }
        public KeywordNotFoundException(string message, Exception inner) : base(message, inner) { }
    }
}
