/*
 * Single shared counter wrapper with no counter behind it: increments do nothing and CurrentValue
 * is always 0. InstrumentationWrapper's null object returns it from GetCounter.
 */
namespace Fenvato.Smartpoint.Instrumentation
{
    public class SpCounterWrapperNullObject : SpCounterWrapper
    {
        private static SpCounterWrapperNullObject instance;

        static SpCounterWrapperNullObject()
        {
            instance = new SpCounterWrapperNullObject();
        }

        /// <summary>
        /// The base counter is null, so the base CurrentValue would throw on access; the overrides
        /// below avoid ever touching it.
        /// </summary>
        private SpCounterWrapperNullObject()
            : base(null)
        {
        }

        public static SpCounterWrapperNullObject Instance
        {
            get
            {
                return instance;
            }
        }

        public override void Increment()
        {
            return;
        }

        public override int CurrentValue
        {
            get
            {
                return 0;
            }
        }

        public override void Increment(int valueToAdd)
        {
            return;
        }
    }
}
