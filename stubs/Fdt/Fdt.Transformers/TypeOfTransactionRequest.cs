// Stand-in for Fdt.Transformers.TypeOfTransactionRequest, how a transformer classifies an FDT 1.2 transaction request (only what the parts call).
namespace Fdt.Transformers
{
    public enum TypeOfTransactionRequest
    {
        Read,
        Write,
    }
}
