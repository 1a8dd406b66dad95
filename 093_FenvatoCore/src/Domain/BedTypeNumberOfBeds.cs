namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A requested bed type with the number of beds of that type.
    /// </summary>
    public class BedTypeNumberOfBeds
    {
        public BedTypeNumberOfBeds(string bedType, int numberOfBeds)
        {
            BedType = bedType;
            NumberOfBeds = numberOfBeds;
        }

        public string BedType { get; }
        public int NumberOfBeds { get; }
    }
}
