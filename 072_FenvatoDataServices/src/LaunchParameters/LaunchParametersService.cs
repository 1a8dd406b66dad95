/*
 * Holds the session's launch parameters and its search launch point. Every assignment to
 * LaunchParameters raises LaunchParametersInitialized, even when the value is null or unchanged.
 * The launch point can be written once: the first Set call fixes it, and later calls are ignored
 * until ResetCurrentSearchLaunchPoint clears it.
 */
namespace Fenvato.DataServices.LaunchParameters
{
  using System;
  using Core;
  using Core.Domain;
  using Core.Interfaces;
  using Core.Services.Interfaces;

  public class LaunchParametersService : ILaunchParametersService
  {
    private ILaunchParameters launchParameters;
    private SearchLaunchPoint? searchLaunchPoint;

    public event EventHandler LaunchParametersInitialized;

    public ILaunchParameters LaunchParameters
    {
      get => this.launchParameters;
      set
      {
        this.launchParameters = value;
        // Subscribers hear of each assignment, not only the first one.
        this.LaunchParametersInitialized?.Invoke(this, new EventArgs());
      }
    }

    /// <summary>
    /// Reads Unknown until a launch point is set, and again after a reset.
    /// </summary>
    public SearchLaunchPoint SearchLaunchPoint => 
      this.searchLaunchPoint ?? SearchLaunchPoint.Unknown;

    public void ResetCurrentSearchLaunchPoint()
    {
      searchLaunchPoint = null;
    }

    public void SetCurrentSearchLaunchPoint(SearchLaunchPoint newSearchLaunchPoint)
    {
      // The first value wins. For example, setting Hotel and then Flight leaves Hotel until a
      // reset.
      if (this.searchLaunchPoint != null) return;

      this.searchLaunchPoint = newSearchLaunchPoint;
    }

    public void SetCurrentSearchLaunchPointFromSearchType(SearchTypes searchType)
    {
      if (this.searchLaunchPoint != null) return;

      // Other search types leave the point unset, so a later call can still fix it.
      switch (searchType)
      {
        case SearchTypes.Air:
          this.searchLaunchPoint = SearchLaunchPoint.Flight;
          break;
        case SearchTypes.Car:
          this.searchLaunchPoint = SearchLaunchPoint.Car;
          break;
        case SearchTypes.Hotel:
          this.searchLaunchPoint = SearchLaunchPoint.Hotel;
          break;
        case SearchTypes.Rail:
          this.searchLaunchPoint = SearchLaunchPoint.Rail;
          break;
      }
    }
  }
}
