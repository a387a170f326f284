using System;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// Specifies that a class contains a set of executable function identifier constants.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, Inherited = false )]
    public sealed class ExecutableFunctionIdConstantsAttribute : Attribute
    {
    }
}
