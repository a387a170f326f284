// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Fdt.Deployment;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{

    /// <summary>Tells the runtime what kind of control a user interface function class provides and whether it is modal.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DtmUserInterfaceFunctionControlAttribute : Attribute
    {
        public DtmUserInterfaceFunctionControlAttribute(UiControlType controlType)
        {
            ControlType = controlType;
        }

        public UiControlType ControlType { get; }

        public bool IsModal { get; set; }
    }
}
