// Stand-in for the FDT 2 standard's Cynorix.Dtm.Functions.IFunction interface.
namespace Cynorix.Dtm.Functions
{
    public interface IFunction
    {
        FunctionInfo FunctionInfo { get; }
        event FunctionsChangedEventHandler FunctionsChanged;
    }
}
