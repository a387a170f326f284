/*
 * Carries parameter details as string keys mapped to string values.
 */
namespace Telsarel.Core.DataAccess.Interfaces
{
    using System.Collections.Generic;

    public interface ICoreParameterDataIdValue
    {
        IDictionary<string, string> ParameterDetails { get; set; }
    }
}
