/*
 * Maps passenger types to age ranges and picks a type from an age or a date of birth; an unset
 * date of birth counts as an adult.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AgeInterval
    {
        public AgeInterval()
        {
            
        }
        public int MinAge { get; set; }
        public int MaxAge { get; set; }
        public AgeInterval(int minAge, int maxAge)
        {
            MinAge = minAge;
            MaxAge = maxAge;
        }

    }


    /// <summary>
    /// Model with the number identifier of each type of passenger
    /// </summary>
    public class InformationPassengerTypeResponse
    {
        public InformationPassengerTypeResponse()
        {
            PassengerTypeDetails = new Dictionary<PassengerType, AgeInterval>();
        }

        public Dictionary<PassengerType,AgeInterval> PassengerTypeDetails { get; set; }

        public PassengerType GetPassengerTypePerAge(int age)
        {
            // Both bounds are inclusive. Overlapping ranges resolve to whichever entry the
            // dictionary yields first, and no match returns the default PassengerType.
            return
                PassengerTypeDetails.Where(
                    pax => ((age >= pax.Value.MinAge) && (age <= pax.Value.MaxAge)))
                    .Select(pax => pax.Key)
                    .FirstOrDefault();
        }

        public PassengerType GetPaxTypeForDOB(DateTime dateOfBirth)
        {
            int age = 0;
            bool isEmptyDateOfBirthIndicator = dateOfBirth.CompareTo(DateTime.MinValue).Equals(0);
            if (!isEmptyDateOfBirthIndicator)
                age =  (Int32.Parse(DateTime.Today.ToString("yyyyMMdd")) - Int32.Parse(dateOfBirth.ToString("yyyyMMdd"))) / 10000;

            return isEmptyDateOfBirthIndicator ? PassengerType.Adult : GetPassengerTypePerAge(age);
         }
    }

}
