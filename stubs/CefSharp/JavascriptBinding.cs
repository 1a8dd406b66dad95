// Stand-in for the JavaScript binding types of CefSharp, which no registry here serves. There is
// no JavaScript engine here: objects are registered under their names, and nothing ever asks to
// bind one, so the two binding events are never raised.
using System;
using System.Collections.Generic;
using System.Reflection;
using CefSharp.Event;
using CefSharp.JavascriptBinding;

namespace CefSharp
{
    public interface IJavascriptObjectRepository
    {
        JavascriptBindingSettings Settings { get; }

        IJavascriptNameConverter NameConverter { get; set; }

        /// <summary>Raised when page script asks for an object that is not registered.</summary>
        event EventHandler<JavascriptBindingEventArgs> ResolveObject;

        /// <summary>Raised when page script has bound an object.</summary>
        event EventHandler<JavascriptBindingCompleteEventArgs> ObjectBoundInJavascript;

        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
    }

    public class JavascriptBindingSettings
    {
        /// <summary>Whether registered objects are bound before the page asks for them.</summary>
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary>How a registered object's calls are bound.</summary>
    public class BindingOptions
    {
        public static BindingOptions DefaultBinder
        {
            get { return new BindingOptions(); }
        }
    }

    /// <summary>The objects registered with one browser, by name.</summary>
    public class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

        public JavascriptObjectRepository()
        {
            Settings = new JavascriptBindingSettings();
        }

        public event EventHandler<JavascriptBindingEventArgs> ResolveObject;

        public event EventHandler<JavascriptBindingCompleteEventArgs> ObjectBoundInJavascript;

        public JavascriptBindingSettings Settings { get; private set; }

        public IJavascriptNameConverter NameConverter { get; set; }

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));
            if (objectToBind == null) throw new ArgumentNullException(nameof(objectToBind));

            if (objects.ContainsKey(name))
            {
                throw new ArgumentException("An object is already registered under the name " + name + ".", nameof(name));
            }

            objects.Add(name, objectToBind);
        }
    }
}

namespace CefSharp.JavascriptBinding
{
    /// <summary>Turns .NET member names into the names page script sees.</summary>
    public interface IJavascriptNameConverter
    {
        string ConvertToJavascript(MemberInfo memberInfo);
    }

    /// <summary>Gives members camelCase names: the first letter in lower case.</summary>
    public class CamelCaseJavascriptNameConverter : IJavascriptNameConverter
    {
        public string ConvertToJavascript(MemberInfo memberInfo)
        {
            string name = memberInfo.Name;
            if (string.IsNullOrEmpty(name) || char.IsLower(name[0]))
            {
                return name;
            }

            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }
    }
}

namespace CefSharp.Event
{
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            ObjectRepository = objectRepository;
            ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; private set; }

        public string ObjectName { get; private set; }
    }

    public class JavascriptBindingCompleteEventArgs : EventArgs
    {
        public JavascriptBindingCompleteEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            ObjectRepository = objectRepository;
            ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; private set; }

        public string ObjectName { get; private set; }
    }
}
