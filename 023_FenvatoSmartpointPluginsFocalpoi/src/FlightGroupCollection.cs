/*
 * Thins a collection of flight groups toward TargetToReduceTo by removing groups at evenly spaced
 * positions, always keeping at least one.
 */
using System;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    public class FlightGroupCollection : Collection<FlightGroup>
    {
        public int TargetToReduceTo { get; set; }

        public int ReduceGroups()
        {
            // Example: 10 groups with a target of 5 gives a factor of 2, so every second visited
            // group is removed.
            int cutCount = Count - TargetToReduceTo;
            double factor = (double)Count / (double)cutCount;
            double stepFactor = factor;
            int stepCount = 0;

            for (int i = 0; i < Count; i++)
            {
                stepCount++;

                if (stepCount == Math.Round(stepFactor))
                {
                    if (this.Count == 1)
                    {
                        break;
                    }
                    
                    this.RemoveAt(i);
                    stepFactor = stepFactor + factor;
                    // Stepping back keeps i on the element that shifted into this slot, while
                    // stepCount still counts the removed one.
                    i--;
                }
            }

            return this.Count;
        }
    }
}
