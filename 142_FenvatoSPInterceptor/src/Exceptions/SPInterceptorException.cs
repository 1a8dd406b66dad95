using System;

namespace Fenvato.SPInterceptor.Exceptions
{
    /// <summary>A failure of the SP Interceptor plug-in, shown to the agent.</summary>
    [Serializable]
    public class SPInterceptorException : Exception
    {
        public SPInterceptorException()
            : base("The SP Interceptor plug-in failed.")
        {
        }

        public SPInterceptorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>The interceptor configuration could not be read.</summary>
    [Serializable]
    public class SPInterceptorConfigLoadException : SPInterceptorException
    {
        public SPInterceptorConfigLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An intercepted host entry failed.</summary>
    [Serializable]
    public class SPInterceptorCommandExcecutionException : SPInterceptorException
    {
        public SPInterceptorCommandExcecutionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>An app could not be started.</summary>
    [Serializable]
    public class SPInterceptorAppExcecutionException : SPInterceptorException
    {
        public SPInterceptorAppExcecutionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
