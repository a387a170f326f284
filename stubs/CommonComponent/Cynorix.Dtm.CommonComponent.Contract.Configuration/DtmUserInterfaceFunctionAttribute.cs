// Stand-in for the DTM component runtime's DtmUserInterfaceFunctionAttribute: marks a class the runtime creates when the frame opens the UI function with this id.
using System;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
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
