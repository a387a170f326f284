/*
 * Serves UI requests against an editable working copy of the device parameters during an online
 * session. Get and set control data requests are answered synchronously through a UiMapper built
 * per request for the current UI culture. Apply-changes requests either commit the working copy
 * and then push the changed parameter ids to the device through an injected callback, or discard
 * the edits. Unregister also discards any uncommitted edits. Every request reaches the caller as a
 * task, so failures surface as faulted tasks instead of synchronous throws.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;

using Cynorix.Dtm;

#endregion Using Directives

internal class DtmManagerOnlineUiMessageHandler : IUiMessageHandler
{
    private readonly IWorkingCopy _workingCopy;
    private readonly IResourceProvider _resourceProvider;
    private readonly Func<IEnumerable<string>, Task> _writeParametersToDevice;
    private readonly Func<IResourceProvider, CultureInfo, UiMapper> _uiMapperFactory;

    /// <summary>
    /// Uses a factory that builds a plain UiMapper; the four-argument constructor lets another
    /// mapper factory be supplied.
    /// </summary>
    public DtmManagerOnlineUiMessageHandler(
        IWorkingCopy workingCopy,
        IResourceProvider resourceProvider,
        Func<IEnumerable<string>, Task> writeParametersToDevice)
        :this(workingCopy, resourceProvider, writeParametersToDevice, (provider, info) => new UiMapper(provider, info))
    {
    }

    public DtmManagerOnlineUiMessageHandler(
        IWorkingCopy workingCopy,
        IResourceProvider resourceProvider,
        Func<IEnumerable<string>, Task> writeParametersToDevice,
        Func<IResourceProvider, CultureInfo, UiMapper> uiMapperFactory)
    {
        _workingCopy = workingCopy;
        _resourceProvider = resourceProvider;
        _writeParametersToDevice = writeParametersToDevice;
        _uiMapperFactory = uiMapperFactory;
    }

    public void Unregister()
    {
        _workingCopy.UndoChanges();
    }

    /// <summary>
    /// ApplyChangesRequest is the only request that awaits work; every other request runs
    /// synchronously, and any exception, including the one for unsupported types, is returned
    /// inside a faulted task.
    /// </summary>
    public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage request, CancellationToken cancellationToken)
    {
        if (request is ApplyChangesRequest applyChangesRequest)
        {
            return HandleApplyChangesRequest(applyChangesRequest);
        }

        try
        {
            var response = ProcessMessage(request);

            return Task.FromResult(response);
        }
        catch (Exception e)
        {
            return Task.FromException<DtmResponseMessage>(e);
        }
    }

    private DtmResponseMessage ProcessMessage(DtmRequestMessage request)
    {
        if (request is GetControlDataRequest getControlDataRequest)
        {
            return HandleGetControlDataRequest(getControlDataRequest);
        }

        if (request is SetControlDataRequest setControlDataRequest)
        {
            return HandleSetControlDataRequest(setControlDataRequest);
        }

        // A null request, or any type other than the two handled ones, ends here; null is reported
        // as "(null)" in the message.
        var name = request?.GetType().FullName ?? "(null)";
        throw new NotImplementedException($"The request of type {name} is not implemented in the DTM business logic.");
    }

    private DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest setControlDataRequest)
    {
        var parameterId = setControlDataRequest.Id;
        // The mapper is created per call, so it picks up the UI culture current at the time of the
        // request.
        var uiMapper = _uiMapperFactory(_resourceProvider, CultureInfo.CurrentUICulture);
        uiMapper.ApplyParameterUiValue(_workingCopy.ParameterAccess, parameterId, setControlDataRequest.Value);
        var response = new SetControlDataResponse
                       {
                           Id = parameterId,
                       };

        return response;
    }

    private DtmResponseMessage HandleGetControlDataRequest(GetControlDataRequest getControlDataRequest)
    {
        var uiMapper = _uiMapperFactory(_resourceProvider, CultureInfo.CurrentUICulture);
        var parameterInfos = new System.Collections.Generic.Dictionary<string, ParameterUiInfo>();
        var parameterAccess = _workingCopy.ParameterAccess;
        foreach (var parameterId in getControlDataRequest.ParameterIds)
        {
            var parameterValue = uiMapper.GetControlData(parameterAccess, parameterId);
            // Add throws ArgumentException if the request lists the same parameter id twice.
            parameterInfos.Add(parameterId, parameterValue);
        }

        var getControlDataResponse = new GetControlDataResponse
                                         {
                                             ParameterInfos = parameterInfos,
                                         };

        return getControlDataResponse;
    }

    private async Task<DtmResponseMessage> HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
    {
        if (applyChangesRequest.Apply)
        {
            // Dirty ids are gathered before CommitChanges so that the list comes from the working
            // copy as edited; ToList materializes it before the commit runs.
            var dirtyParameterIds =
                _workingCopy.ParameterAccess.AllParameters.Where(parameter => parameter.IsDirty)
                            .Select(parameter => parameter.Id)
                            .ToList();

            _workingCopy.CommitChanges();

            // The device write is skipped when nothing changed; an exception from it faults the
            // returned task after the commit has already happened.
            if (dirtyParameterIds.Count > 0)
            {
                await _writeParametersToDevice(dirtyParameterIds);
            }
        }
        else
        {
            _workingCopy.UndoChanges();
        }

        var response = new ApplyChangesResponse();

        return response;
    }
}
}
