/*
 * Returns the given key unchanged, or a new GUID string when it is null or empty.
 */
namespace Fenvato.TravelData.Helpers
{
  public class KeyGenerationHelper
  {
    public static string ValidateKey(string parameter)
    {
      if (string.IsNullOrEmpty(parameter))
        parameter = KeyGenerationHelper.GetUniqueKey();
      return parameter;
    }

    internal static string GetUniqueKey() => System.Guid.NewGuid().ToString();
  }
}
