/*
 * Pairs a value of type T with a separate HasValue flag that starts false.
 */
namespace Fenvato.Smartpoint.Helpers
{
    public class ValueWrapper<T>
    {
        public ValueWrapper()
        {
            HasValue = false;
        }

        public T Value { get; set; }

        /// <summary>
        /// Setting Value leaves this flag unchanged, so callers must set it themselves.
        /// </summary>
        public bool HasValue { get; set; }
    }
}
