/*
 * Runs an async call while a certificate validation callback is attached to the process-wide
 * ServicePointManager. The callback is detached afterwards, so it applies only while the call is
 * running.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using Fenvato.Utility;

namespace Fenvato.Core.Helpers
{
    public class ServerCertificateValidationHelper
    {
        public static async Task<T> CallWithCertificateValidationAsync<T>(Func<Task<T>> func)
        {
            var serverCertificateValidationCallback =
                new RemoteCertificateValidationCallback(ServerCertificateValidationUtility.ValidateServerCertificate);
            try
            {
                // The handler is global, so any request in the process made while func runs is
                // validated by it.
                ServicePointManager.ServerCertificateValidationCallback += serverCertificateValidationCallback;

                return await func();                
            }
            finally
            {
                // Runs even when func throws; removal matches the delegate by its target method,
                // so this new instance detaches the one added above.
                ServicePointManager.ServerCertificateValidationCallback -= serverCertificateValidationCallback;
            }
        }
    }
}
