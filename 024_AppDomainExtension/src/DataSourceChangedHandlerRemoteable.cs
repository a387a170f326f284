/*
 * Defines a handler signature whose one argument is the new DataSource, wrapped in a
 * ParameterCarrier.
 */
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Dtm = Cynorix.Dtm;
using DtmUi = Cynorix.Dtm.Ui;
using Frame = Fdt.Frame;

namespace  AppDomainExtension
{
    internal delegate void DataSourceChangedHandlerRemoteable(ParameterCarrier<Cynorix.Dtm.Ui.DataSource> newDataSource);
}
