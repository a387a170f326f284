// Stand-in for the DTM component runtime's DtmUserInterfaceFunctionControlAttribute: the kind of control a UI function shows and whether it is modal.
using System;
using Fdt.Deployment;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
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
