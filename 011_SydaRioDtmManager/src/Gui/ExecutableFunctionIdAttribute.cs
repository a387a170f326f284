namespace SydaRio.DtmManager.Gui
{
    using System;

    /// <summary>
    /// A marker attribute which identifies constants associated with an executable function.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public sealed class ExecutableFunctionIdAttribute : Attribute
    {
    }
}
