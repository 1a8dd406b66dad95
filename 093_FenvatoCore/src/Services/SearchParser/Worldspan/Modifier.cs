/*
 * Holds one modifier as a name paired with its text value.
 */
namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public class Modifier
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
