/*
 * Carries a progress percentage and whether hotels were found; the one-argument constructor sets
 * HotelsFound to true.
 */
namespace Fenvato.Core.Events
{
    public class ProgressChangedArgs
    {
        public ProgressChangedArgs(int percentage) : this(percentage, true) { }

        public ProgressChangedArgs(int percentage, bool hotelsFound)
        {
            Percentage = percentage;
            HotelsFound = hotelsFound;
        }

        public int Percentage { get; set; }

        public bool HotelsFound { get; set; }
    }
}
