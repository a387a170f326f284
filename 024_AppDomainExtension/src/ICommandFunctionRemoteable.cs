/*
 * Describes an asynchronous execute in Begin, Cancel and End form. BeginExecute takes a function
 * id and an argument list in carriers, plus progress and completion callback holders and a state
 * object. It returns a CalleAsyncResultCarrier. That carrier is the handle later passed to
 * CancelExecute or EndExecute, and EndExecute returns the FunctionResult in a ParameterCarrier.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using Fdt;
using Communication = Cynorix.Communication;
using Dtm = Cynorix.Dtm;
using DtmDataAccess = Cynorix.Dtm.DataAccess;
using DtmIO = Cynorix.Dtm.IO;
using DtmNetwork = Cynorix.Dtm.Network;
using Frame = Fdt.Frame;
using FrameStorage = Fdt.Frame.Storage;
using FrameUi = Fdt.Frame.Ui;
using System.Windows;

namespace  AppDomainExtension
{
    using Cynorix.Dtm.Functions;

    internal interface ICommandFunctionRemoteable 
    {
        CalleAsyncResultCarrier BeginExecute(ParameterCarrier<int> functionId, ParameterCarrier<FdtList<FunctionArgument>> parameters, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState);
        void CancelExecute(CalleAsyncResultCarrier asyncResult);
        ParameterCarrier<Cynorix.Dtm.Functions.FunctionResult> EndExecute(CalleAsyncResultCarrier asyncResult);
    }
}
