/*
 * Disposable holder that returns a ZToken and can reset it.
 */
using System;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IZTokenService : IDisposable
    {
        ZToken GetToken();

        void ResetToken();
    }
}
