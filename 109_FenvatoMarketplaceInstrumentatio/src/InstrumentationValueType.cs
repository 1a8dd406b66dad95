namespace Fenvato.Marketplace.Instrumentation
{
    /// <summary>
    /// The types of values that an instrumentation value can have
    /// </summary>
    public enum InstrumentationValueType
    {
        /// <summary>
        /// Numeric and String values report these through ValueType.
        /// </summary>
        Numeric,
        String
    }
}
