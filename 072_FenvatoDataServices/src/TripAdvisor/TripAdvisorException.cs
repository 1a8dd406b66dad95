/*
 * Exception raised for TripAdvisor fetch failures. Its only constructor needs both a message and
 * the underlying exception.
 */
namespace Fenvato.DataServices.TripAdvisor
{
  using System;
  using System.Diagnostics.CodeAnalysis;

  [ExcludeFromCodeCoverage]
  [Serializable]
  public class TripAdvisorException : Exception
  {
    public TripAdvisorException(string message, Exception innerException) : base(message, innerException)
    {}
  }
}
