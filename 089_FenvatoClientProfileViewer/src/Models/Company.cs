namespace Fenvato.ClientProfileViewer.Models
{
    /// <summary>
    /// A business (company) client profile found by the search; the top level of the profiles
    /// tree, shown by its name.
    /// </summary>
    public class Company
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
