/*
 * Adds IDtmUiFunctionDualMode on top of the non-modal wrapper with no new members, so its
 * behaviour comes from DtmUiFunctionNonModalLifetimeWrapper over the same
 * DtmUiFunctionNonModalProxy. Its constructor is public, unlike the internal ones on the other
 * wrappers here.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.ClrExtension;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmUiFunctionDualModeLifetimeWrapper : DtmUiFunctionNonModalLifetimeWrapper, IDtmUiFunctionDualMode
    {
        public DtmUiFunctionDualModeLifetimeWrapper(DtmUiFunctionNonModalProxy uiFunction) : base(uiFunction)
        {

        }
    }
}
