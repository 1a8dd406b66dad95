/*
 * Holds a single SQL-related name, Master.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class SqlConstants
    {
        public const string Master = "Master";
    }
}
