/*
 * Summary rating and review count, each nullable, so either may be absent.
 */
using System;

namespace Fenvato.Core.Services.Interfaces
{
    public interface ITripAdvisorData
    {
        Nullable<double> rating { get; set; }
        Nullable<int> num_reviews { get; set; }

    }
}
