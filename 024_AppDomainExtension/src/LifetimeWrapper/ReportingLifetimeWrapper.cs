/*
 * Exposes report generation through IReporting: the available reports as ReportInfo, plus an
 * asynchronous generate, cancel and end sequence. Every call is forwarded to the wrapped proxy.
 */
#pragma warning disable 1591
using System;
using System.Security.Permissions;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.Reporting;
using Cynorix.Communication;
using Fdt.Frame;
using AppDomainExtension.LifetimeWrapper;
namespace AppDomainExtension.LifetimeWrapper {
internal class ReportingLifetimeWrapper : AppDomainExtension.LifetimeWrapper.LifetimeWrapperBase<ReportingProxy>, Cynorix.Dtm.IReporting {
internal ReportingLifetimeWrapper(ReportingProxy proxy) : base(proxy) {}
public Cynorix.Dtm.Reporting.ReportInfo Reports { get { return Proxy.Reports; }}
/// <summary>
/// The report id and target directory go to the proxy unchanged. EndGenerateReport returns the
/// proxy's string result for the IAsyncResult this call handed out, and CancelGenerateReport takes
/// that same handle.
/// </summary>
public System.IAsyncResult BeginGenerateReport(int  reportId, System.Uri  directoryPath, Fdt.ProgressCallback progress, System.AsyncCallback callback, object asyncState) {
return Proxy.BeginGenerateReport(reportId, directoryPath, progress, callback, asyncState);}
public void CancelGenerateReport(System.IAsyncResult asyncResult) {
Proxy.CancelGenerateReport(asyncResult);}
public string EndGenerateReport(System.IAsyncResult asyncResult) {
return Proxy.EndGenerateReport(asyncResult);}
}
}
