/*
 * Creates an empty instrumentation value of the class matching a type, given either as the enum or
 * as its name. An unknown or unsupported type gives null instead of an exception.
 */
using System;

namespace Fenvato.Marketplace.Instrumentation
{
    internal class InstrumentationValueFactory
    {
        public static InstrumentationValue GetInstrumentationValueFromType(InstrumentationValueType type, string name)
        {
            switch (type)
            {
                case InstrumentationValueType.Numeric:
                    return new NumericInstrumentationValue(name);
                case InstrumentationValueType.String:
                    return new StringInstrumentationValue(name);
                default:
                    return null;
            }
        }

        public static InstrumentationValue GetInstrumentationValueFromTypeName(string typename, string name)
        {
            InstrumentationValueType type;
            // Parsing ignores case, so "numeric" and "NUMERIC" both match; a numeric string also
            // parses, and an undefined number falls to the default branch, giving null.
            if (Enum.TryParse(typename, true, out type))
            {
                return GetInstrumentationValueFromType(type, name);
            }
            return null;
        }
    }
}
