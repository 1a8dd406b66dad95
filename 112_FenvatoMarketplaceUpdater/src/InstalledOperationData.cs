/*
 * Records one operation's name, its outcome status, and a reason such as an error message.
 */
namespace Fenvato.Marketplace.Updater
{
    public class InstalledOperationData
    {
        public string Name { get; set; }

        public InstalledOperationStatus Status { get; set; }

        public string Reason { get; set; }
    }
}
