/*
 * Forwards progress updates from its proxy to the real IProgressUi through InvokeSynchronousVoid.
 * Dispose releases the real progress object directly.
 */
using Fdt;
using Cynorix.Dtm;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace AppDomainExtension
{
using System;
using Marshaller;

internal class ProgressUiMarshaller : MarshallerBase<IProgressUi>, IProgressUiRemoteable, IDisposable {
	internal ProgressUiMarshaller(IProgressUi realObject) : base(realObject) {
	}

	public void Dispose()	{
		RealObject.Dispose();
	}

	public void UpdateProgress(Carriers.Parameter.ParameterCarrier<ProgressInfo> progressInfo) {
		InvokeSynchronousVoid(RealObject.UpdateProgress, progressInfo);
	}
}
} // namespace
