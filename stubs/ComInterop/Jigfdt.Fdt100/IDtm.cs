// Stands in for the FDT 1.2 COM interface Jigfdt.Fdt100.IDtm (the DTM object a frame hands to a DTM user interface).
namespace Jigfdt.Fdt100
{
    public interface IDtm
    {
        /// <summary>Asks the DTM to start the function described by the FDT function-call XML.</summary>
        bool InvokeFunctionRequest(string invokeId, string functionCall);

        /// <summary>DTM status as XML (state, data-set state, user level, DTM name).</summary>
        string GetDTMInfo();

        object GetItem(string key);

        void SetItem(string key, object value);
    }
}
