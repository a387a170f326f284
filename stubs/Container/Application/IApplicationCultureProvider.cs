// Stand-in for the container's OEM-logic interface: the cultures an OEM offers.
using System.Collections.Generic;
using System.Globalization;

namespace OEMFDTContainer.Application.OEMLogicInterfaces
{
    public interface IApplicationCultureProvider
    {
        Dictionary<CultureInfo, string> ApplicationSupportedCultures { get; }
    }
}
