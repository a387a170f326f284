// Stand-in for Fdt.Transformers.TypeOfTransactionResponse, how a transformer classifies an FDT 1.2 transaction response (only what the parts call).
namespace Fdt.Transformers
{
    public enum TypeOfTransactionResponse
    {
        Normal,
        Error,
    }
}
