/*
 * Holds a platform name and the count of licensed products on it.
 */
namespace Fenvato.Marketplace.Client.App.ViewModels
{
    public class AppCategory
    {
        public string Name
        {
            get;
            set;
        }

        public int Count
        {
            get;
            set;
        }
    }
}
