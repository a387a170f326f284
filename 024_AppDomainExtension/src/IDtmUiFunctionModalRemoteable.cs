namespace AppDomainExtension
{
    /// <summary>
    /// Modal UI function seen from the other domain; it adds nothing to the control function's members, the type only tells the proxy side which proxy to create.
    /// </summary>
    internal interface IDtmUiFunctionModalRemoteable : IDtmUiControlFunctionRemoteable
    {
    }
}
