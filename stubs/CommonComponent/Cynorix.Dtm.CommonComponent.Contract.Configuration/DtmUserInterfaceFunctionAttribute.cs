// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>Marks a class the runtime creates when the frame opens the user interface function with this id.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DtmUserInterfaceFunctionAttribute : Attribute
    {
        public DtmUserInterfaceFunctionAttribute(int functionId)
        {
            FunctionId = functionId;
        }

        public int FunctionId { get; }
    }
}
