namespace Fenvato.Smartpoint.Enterprise.Extensions
{
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Copies of the smart panel's serializable models (templates, legs, modifiers), so that an
    /// edit of the copy does not reach the original.
    /// </summary>
    public static class CopyExtensions
    {
        /// <summary>
        /// A deep copy made by binary serialization: every object of the graph must be
        /// [Serializable]. Null gives default(T).
        /// </summary>
        public static T DeepCopy<T>(this T originalObject)
        {
            if (originalObject == null)
            {
                return default(T);
            }

            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, originalObject);
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
