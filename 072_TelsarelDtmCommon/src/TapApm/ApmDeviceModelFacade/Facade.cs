/*
 * Base class holding the wrapped core that every facade forwards its calls to.
 */
namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public abstract class Facade<TCore>
    {
        protected Facade(TCore core)
        {
            Core = core;
        }

        public TCore Core { get; }
    }
}
