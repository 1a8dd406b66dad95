namespace Fenvato.Barcode.Generator.Plugin
{
    /// <summary>
    /// Two results handed to the barcode portal together (serialized as one JSON object with
    /// Item1 and Item2), e.g. the booking file and the timetables of its segments.
    /// </summary>
    public class ObjectDisplayResult<T1, T2>
    {
        public ObjectDisplayResult(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }
    }
}
