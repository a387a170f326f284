/*
 * Declares the delegate shapes that the async call interactors accept. Any wrapped Begin method
 * can then be passed as a method group, with its arguments, progress, callback and state handed
 * through separately.
 */
using System;
using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    // Shapes of the Begin methods of the FDT interfaces: A = async callback only, Pa = progress and async
    // callback, Pga = generic progress, Apa = abort and progress, Psa = progress and subscription callback.

    internal delegate IAsyncResult BeginMethodA(AsyncCallback callback, object asyncState);

    /// <summary>
    /// Arguments always come first and the async callback and state last, matching the Begin
    /// methods passed in, for example BeginOpenDtmUi with a UiFunction.
    /// </summary>
    internal delegate IAsyncResult BeginMethodA<T1>(T1 arg1, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodA<T1, T2>(T1 arg1, T2 arg2, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodA<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodA<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodPa(ProgressCallback progress, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodPa<T1>(T1 arg1, ProgressCallback progress, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodPa<T1, T2>(T1 arg1, T2 arg2, ProgressCallback progress, AsyncCallback callback, object asyncState);

    /// <summary>
    /// The Pa shapes here cover zero, one, two and ten arguments before the progress callback.
    /// </summary>
    internal delegate IAsyncResult BeginMethodPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10, ProgressCallback progress, AsyncCallback callback, object asyncState);

    /// <summary>
    /// T2 is the type of the partial results the generic progress callback reports, for example
    /// FdtList&lt;ResponseInfo&gt; for BeginRead and BeginWrite.
    /// </summary>
    internal delegate IAsyncResult BeginMethodPga<T1, T2>(T1 arg1, ProgressCallback<T2> progress, AsyncCallback callback, object asyncState);

    internal delegate IAsyncResult BeginMethodPga<T1, T2, T3>(T1 arg1, T2 arg2, ProgressCallback<T3> progress, AsyncCallback callback, object asyncState);

    /// <summary>
    /// The abort callback comes before the progress callback.
    /// </summary>
    internal delegate IAsyncResult BeginMethodApa<T1>(T1 arg1, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);

    /// <summary>
    /// The subscription callback sits between the progress callback and the async callback.
    /// </summary>
    internal delegate IAsyncResult BeginMethodPsa<T1>(T1 arg1, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState);
}
