/*
 * Holds launch parameters along with a LaunchParametersInitialized event. It also tracks the
 * current search launch point, which can be set directly, derived from a SearchTypes value, or
 * reset.
 */
using System;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public interface ILaunchParametersService
    {
        event EventHandler LaunchParametersInitialized;

        ILaunchParameters LaunchParameters { get; set; }

        SearchLaunchPoint SearchLaunchPoint { get; }

        void SetCurrentSearchLaunchPoint(SearchLaunchPoint searchLaunchPoint);

        void SetCurrentSearchLaunchPointFromSearchType(SearchTypes searchType);

        void ResetCurrentSearchLaunchPoint();
    }
}
