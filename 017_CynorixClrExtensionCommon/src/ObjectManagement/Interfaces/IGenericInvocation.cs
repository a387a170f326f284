using System.Collections.Generic;
using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.ObjectManagement.Interfaces
{
  /// <summary>
  /// Invokes a member of an object known by its reference: on the other side of the transport (the
  /// channel) or on this side (<see cref="IManagedObjectTable.LocalInvocation"/>).
  /// </summary>
  public interface IGenericInvocation
  {
    InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers);

    void InvokeDispose(ObjectReference target);
  }
}
