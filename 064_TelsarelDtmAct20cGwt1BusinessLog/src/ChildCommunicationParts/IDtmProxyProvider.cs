using System;
using System.Threading.Tasks;
using Fdt.Frame;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ChildCommunicationParts
{
  /// <summary>
  /// Provider for DTM proxies for child DTMs.
  /// </summary>
  interface IDtmProxyProvider
  {
    /// <summary>
    /// Calls the given procedure with an existing DTM proxy for a child DTM.
    /// </summary>
    /// <param name="dtmSystemTag">The system tag of the child DTM for which the proxy shall be created.</param>
    /// <param name="functionCall">
    ///   The procedure that shall be called.
    /// </param>
    /// <remarks>
    ///   This method blocks until the call has finished.
    /// </remarks>
    Task CallDtmProxy(Guid dtmSystemTag, Action<IDtmProxy> functionCall);

    /// <summary>
    /// Calls the given function with an existing DTM proxy for a child DTM.
    /// </summary>
    /// <typeparam name="TResult">
    ///   The type of the result of the function.
    /// </typeparam>
    /// <param name="dtmSystemTag">The system tag of the child DTM for which the proxy shall be created.</param>
    /// <param name="functionCall">
    ///   The function that shall be called.
    /// </param>
    /// <returns>
    ///   The return value of the function call.
    /// </returns>
    /// <remarks>
    ///   This method blocks until the call has finished.
    /// </remarks>
    Task<TResult> CallDtmProxy<TResult>(Guid dtmSystemTag, Func<IDtmProxy, TResult> functionCall);

    /// <summary>
    /// Calls the given function with an existing DTM proxy for a child DTM.
    /// </summary>
    /// <typeparam name="TResult">
    ///   The type of the result of the function.
    /// </typeparam>
    /// <param name="dtmSystemTag">The system tag of the child DTM for which the proxy shall be created.</param>
    /// <param name="functionCallAsync">
    ///   The function that shall be called.
    /// </param>
    /// <returns>
    ///   The return value of the function call.
    /// </returns>
    /// <remarks>
    ///   This method blocks until the call has finished.
    /// </remarks>
    Task<TResult> CallDtmProxyWithAsyncFunctionCall<TResult>(Guid dtmSystemTag, Func<IDtmProxy, Task<TResult>> functionCallAsync);
  }
}
