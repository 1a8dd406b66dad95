using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Air.Shopping
{
    public class FlightGroupCollection : Collection<FlightGroup>
    {
        public int TargetToReduceTo { get; set; }

        /// <summary>
        /// Removes flight groups at even intervals to reduce the collection toward the target
        /// and returns the new flight group count.
        /// </summary>
        public int ReduceGroups()
        {
            // Zero means there is no target, and the collection is left unchanged.
            if (TargetToReduceTo == 0)
            {
                return Count;
            }

            // This is the number of groups to remove. For example, 10 groups with a target of 4
            // gives 6 to remove, so one is removed about every 10/6 ≈ 1.67 positions.
            int numberToReduceTo = Count - TargetToReduceTo;

            // When Count equals the target, this divides by zero and gives infinity, so Round
            // never matches and nothing is removed.
            double everyTime = Convert.ToDouble(Count)/Convert.ToDouble(numberToReduceTo);
            double x = everyTime;
            int y = 0;

            for (int i = 0; i < Count; i++)
            {
                y++;

                // y counts the groups visited in the original order. A group is removed when y
                // reaches the next rounded multiple of the interval.
                if (y == Math.Round(x))
                {
                    // At least one group is always kept.
                    if (Count == 1)
                    {
                        break;
                    }
                    
                    RemoveAt(i);

                    x = x + everyTime;

                    // The index moves back one step so the item that shifted into this slot is not
                    // skipped.
                    i--;
                }
            }

            return Count;
        }        
    }
}
