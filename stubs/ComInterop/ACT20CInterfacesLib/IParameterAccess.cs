// Stands in for the COM interface ACT20CInterfacesLib.IParameterAccess (parameter access of the device DTM).
// Marked ComImport as the type library import is, so callers may pass the value without "ref".
using System.Runtime.InteropServices;

namespace ACT20CInterfacesLib
{
    [ComImport]
    [Guid("6D1F4C52-3B7A-4E39-9A56-0C2B8E7D41A3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterAccess
    {
        /// <summary>Text of a parameter's value; online 1 reads the online data set, 0 the offline one.</summary>
        string GetParameterDescription(uint online, EViewId viewId, EParameterIdentifier parameterId);

        void SetParameterEngineeringValue(uint online, EViewId viewId, EParameterIdentifier parameterId, ref string value);

        void UpdateModelRequest(ERequestType requestType);

        void PublishChangesOfOfflineModelToFrame();
    }
}
