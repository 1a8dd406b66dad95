/*
 * Keeps one shared string-to-string endpoint map, reached through a single lazily created instance
 * that callers see only as IEnvironmentHelper.
 */
using System;
using System.Collections.Generic;

namespace GallaDor.Environment
{
    public class EnvironmentHelper: IEnvironmentHelper
    {
        private static IEnvironmentHelper instance;
        public static IEnvironmentHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EnvironmentHelper();
                }
                return instance;
            }
        }
        /// <summary>
        /// Starts as null; a caller must assign a dictionary before reading entries.
        /// </summary>
        public Dictionary<string, string> Endpoints { get; set; }
    }
}
