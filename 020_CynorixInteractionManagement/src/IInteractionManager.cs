using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// Loads DTM objects (DTM, DTM information, user interface functions, static functions) and returns
    /// interactors that run their calls and callbacks through the interaction manager.
    /// </summary>
    public interface IInteractionManager
    {
        void Initialize(bool uiThread);

        IDtm LoadDtm(string dtmRootPath, DynamicClassReference dtmRef);

        IDtmInfoBuilder LoadDtmInfoBuilder(string dtmRootPath, DynamicClassReference dtmInfoRef);

        IDtmUiFunction LoadDtmUiFunction(string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo);

        IStaticFunction LoadStaticFunction(string dtmRootPath, DynamicClassReference staticFunctionRef);

        string ResolveRootPath(string dtmRootPath, AssemblyInfo assemblyInfo);

        string ResolveDtmUiFunctionRootPath(string dtmRootPath, AssemblyInfo assemblyInfo);
    }
}
