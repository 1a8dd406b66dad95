/*
 * Plain data holder pairing an origin and a destination as settable strings.
 */
namespace Fenvato.PolicyProvider.Demo.Models
{
    public class route
    {
        public string Origin { get; set; }

        public string Destination { get; set; }
    }
}
