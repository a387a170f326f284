// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration, a interface of the DTM component runtime (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Modbus;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public interface ITypeConfiguration
    {
        FdtList<BusCategory> BusCategories { get; }
        Guid? DatasetFormatId { get; }
        TypeIdentity Identity { get; }
    }
}
