/*
 * Renders an arbitrary result object as readable text, for example an int array as [1, 2, 3]. The
 * public object extension picks a layout by runtime type and passes strings, arrays, dictionaries
 * and other sequences to private overloads. Those overloads call back into it for each element,
 * key and value, so nesting is handled recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Fenvato.Smartpoint.Helpers.Compiler
{
    public static class Formatters
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string FormatOutput(this object result)
        {
            if (result == null)
            {
                // Null gets a visible marker, distinct from an empty string, which becomes two
                // quote marks.
                return "<null>";
            }

            // This test must come before the IEnumerable test, or strings would be listed
            // character by character. The cast's static type string selects the private quoting
            // overload.
            if (result is String)
            {
                return FormatOutput(result as string);
            }

            // Anonymous types are recognised by their generated type name and already print as { A
            // = 1, B = 2 }.
            if (result is Int16 || result is Int32 || result is Int64 ||
                result is Double || result is float || result is bool || result.GetType().Name.Contains("Anonymous"))
            {
                return result.ToString();
            }

            // Dictionaries and arrays are enumerable too, so they are tested before the general
            // sequence case to keep their own layouts.
            if (result is IDictionary)
            {
                return FormatOutput(result as IDictionary);
            }

            if (result is Array)
            {
                return FormatOutput(result as Array);
            }

            // XML nodes such as XmlDocument are also enumerable, so they are caught here first.
            // Their markup is re-parsed into an XDocument, whose ToString gives indented XML. A
            // null navigator yields an empty string.
            if (result is IXPathNavigable)
            {
                IXPathNavigable navigable = result as IXPathNavigable;
                if (navigable != null)
                {
                    var n = navigable.CreateNavigator();

                    return n == null
                               ? string.Empty
                               : XDocument.Parse(n.OuterXml).ToString();
                }
            }
            if (result is XDocument)
            {
                return result.ToString();
            }
            if (result is IEnumerable)
            {
                return FormatOutput(result as IEnumerable);
            }

            // A public parameterless ToString declared anywhere but object means the type
            // overrides it, so that text is used. Value types get ValueType's ToString and also
            // take this branch.
            var method = result.GetType().GetMethod("ToString", Type.EmptyTypes);

            if (method != null && method.DeclaringType != typeof(object))
            {
                return result.ToString();
            }

            // Otherwise public properties are listed by reflection with recursively formatted
            // values; a Point with X = 1 and Y = 2 gives "Point {  X = 1, Y = 2 }".
            if (result.GetType() != typeof(Object))
            {
                StringBuilder builder = new StringBuilder();
                Type type = result.GetType();
                builder.Append(type.Name);
                builder.Append(" { ");
                int i = 0;
                foreach (var p in type.GetProperties())
                {
                    if (p.MemberType == System.Reflection.MemberTypes.Property)
                    {
                        builder.Append(" "); // start
                        builder.Append(p.Name);
                        builder.Append(" = ");
                        builder.Append(FormatOutput(p.GetValue(result, null)));
                        // The position among all properties decides the comma, so none follows the
                        // last one.
                        if (i < type.GetProperties().Length - 1)
                        {
                            builder.Append(",");
                        }
                    }
                    i++;
                }

                builder.Append(" }");

                return builder.ToString();
            }

            return result.ToString();
        }

        /// <summary>
        /// Commas go between elements only. A multi-dimensional array is enumerated flat, since
        /// Length counts every element.
        /// </summary>
        private static string FormatOutput(Array array)
        {
            StringBuilder builder = new StringBuilder("[");
            int i = 0;
            foreach (object o in array)
            {
                builder.Append(FormatOutput(o));
                if (i < array.Length - 1)
                {
                    builder.Append(", ");
                }
                i++;
            }
            builder.Append("]");
            return builder.ToString();
        }

        private static string FormatOutput(string value)
        {
            return "\"" + value + "\"";
        }

        /// <summary>
        /// Walks any other sequence through its enumerator and formats each element recursively; an
        /// empty one gives [].
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static string FormatOutput(IEnumerable enumerable)
        {
            StringBuilder builder = new StringBuilder("[");
            IEnumerator enumerator = enumerable.GetEnumerator();
            int i = 0;
            while (enumerator.MoveNext())
            {
                builder.Append(FormatOutput(enumerator.Current));
                builder.Append(", ");
                i++;
            }
            if (i > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }

            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Each entry is written as [key: value], in the dictionary's enumeration order, inside an
        /// outer pair of brackets; an empty dictionary gives [].
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private static string FormatOutput(IDictionary dictionary)
        {
            StringBuilder builder = new StringBuilder("[");
            IDictionaryEnumerator enumerator = dictionary.GetEnumerator();
            int i = 0;
            while (enumerator.MoveNext())
            {
                builder.Append("[");
                builder.Append(FormatOutput(enumerator.Key));
                builder.Append(": ");
                builder.Append(FormatOutput(enumerator.Value));
                builder.Append("]");
                builder.Append(", ");
                i++;
            }
            if (i > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append("]");

            return builder.ToString();
        }
    }
}
