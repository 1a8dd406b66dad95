/*
 * Takes an exception and reports the outcome as a bool.
 */
using System;

namespace Fenvato.Core.Interfaces
{
    public interface IExceptionHandler
    {
        bool Handle(Exception exception);
    }
}
