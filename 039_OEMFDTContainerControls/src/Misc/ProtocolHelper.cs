using System.Collections.Generic;
using Fdt;
using OEMFDTContainer.Runtime;

namespace OEMFDTContainer.Controls.Misc
{
    class ProtocolHelper
    {
        /// <summary>
        /// This helper method gets the list of supported protocols via IDTMCatalog.
        /// 
        /// NOTE: if the method does not return a valid protocol list according to FDT spec,
        /// it will return empty string.
        /// </summary>
        /// <param name="dtmCatalog">IDTMCatalog instance.</param>
        /// <param name="busCategories">An enumerable of BusCategory.</param>
        /// <returns>List of protocols supplied by the DTM, or empty string.</returns>
        public static string FormatProtocolList(IDTMCatalog dtmCatalog, IEnumerable<BusCategory> busCategories)
        {
            List<string> names = new List<string>();
            // For bus categories with ProtocolIds P1 and P2, the filter is "ProtocolID = 'P1' OR
            // ProtocolID = 'P2'".
            string filterString = GenerateFilterExpressionForProtocolIds(busCategories);

            // Only the Name of each entry is kept, in the order the query returns them.
            foreach (var entry in dtmCatalog.ProtocolQuery(filterString, "Name"))
            {
                names.Add(entry.Name);
            }

            // No names
            if (names.Count == 0)
            {
                // Zero matches yields an empty string, never null.
                return (string.Empty);
            }

            // Only one name
            if (names.Count == 1)
            {
                return (names[0]);
            }

            // Format name list
            string result = string.Join(",", names.ToArray());
            // For names A and B the result is "A,B", with no space after the comma.
            return (result);
        }

        /// <summary>
        /// This helper method generates an expression for Protocol_Query(...)
        /// </summary>
        /// <param name="busCategories">An enumerable of BusCategory.</param>
        /// <returns>An expression string for Protocol_Query(...).</returns>
        static string GenerateFilterExpressionForProtocolIds(IEnumerable<BusCategory> busCategories)
        {
            List<string> ids = new List<string>();

            // Generate per-protocol filters
            foreach (BusCategory busCategory in busCategories)
            {
                // The id is placed between single quotes exactly as given.
                string protocolFilter = "ProtocolID = '" + busCategory.ProtocolId + "'";
                ids.Add(protocolFilter);
            }

            // No protocols
            if (ids.Count == 0)
            {
                // With no bus categories the filter is an empty string, and that empty string is
                // still passed to ProtocolQuery.
                return (string.Empty);
            }

            // Only one protocol
            if (ids.Count == 1)
            {
                return (ids[0]);
            }

            // Format filter
            string result = string.Join(" OR ", ids.ToArray());
            // Terms are joined with " OR ", so a match on any listed protocol is enough.
            return (result);
        }
    }
}
