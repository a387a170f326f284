using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
  /// <summary>
  /// The type parameter is contravariant, so a controller for a general parent type can stand in
  /// for one with a more specific type.
  /// </summary>
  internal interface ISubCommunicationController<in TParentCommunication>: ICommunicationControllerAsync
  {
    /// <summary>
    /// Sets the new parent communication.
    /// </summary>
    /// <param name="parentCommunication">The parent communication.</param>
    void SetParentCommunication(TParentCommunication parentCommunication);
  }
}
