using System;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// This attribute designates that a constant value is used as an executable function identifier.
    /// </summary>
    [AttributeUsage( AttributeTargets.Field, Inherited = false )]
    public sealed class ExecutableFunctionIdAttribute : Attribute
    {
    }
}
