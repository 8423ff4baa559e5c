/*
 * Decides whether an exception means a network connectivity failure by unwrapping common wrapper
 * exceptions and testing the resulting type; a null exception returns false.
 */
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace TalvaVio.Extensions
{
    public static class ExceptionExtensions
    {
        internal static bool IsConnectivityError(this Exception ex)
        {
            if (ex == null)
                return false;

            var e = ex;

            // Flatten merges nested aggregates, but only the first inner exception is checked, so
            // a socket failure in any later inner exception is missed.
            if (e is AggregateException aggregate)
            {
                aggregate = aggregate.Flatten();
                e = aggregate.InnerException;
            }

            // An HTTP exception is replaced by its inner exception when one exists, while an
            // IOException is unwrapped only when its inner exception is a SocketException.
            if (e is HttpRequestException httpException)
            {
                if (httpException.InnerException != null)
                    e = httpException.InnerException;
            }
            else if (e is System.IO.IOException ioException)
            {
                if (ioException.InnerException is SocketException socketException)
                    e = socketException;
            }

            if (e is SocketException)
                return true;

            if (e is System.Net.WebException)
                return true;

            // Any task cancellation counts as connectivity, including HttpClient request timeouts
            // and cancellations made by the caller.
            if (e is TaskCanceledException)
                return true;

            return false;
        }
    }
}
