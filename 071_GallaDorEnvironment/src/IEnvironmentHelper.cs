/*
 * Contract for any object exposing a settable string-keyed endpoint map.
 */
using System.Collections.Generic;

namespace GallaDor.Environment
{
    public interface IEnvironmentHelper
    {
        Dictionary<string, string> Endpoints { get; set; }
    }
}
