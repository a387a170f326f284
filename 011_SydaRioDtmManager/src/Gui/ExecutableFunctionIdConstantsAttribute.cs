namespace SydaRio.DtmManager.Gui
{
    using System;

    /// <summary>
    /// A marker attribute which identifies classes holding constants associated with an executable function.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ExecutableFunctionIdConstantsAttribute : Attribute
    {
    } 
}
