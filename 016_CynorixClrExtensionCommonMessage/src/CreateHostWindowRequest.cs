using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Message structure defining a request to create a <see cref="HostWindow"/> and
	/// to open it (show it).
	/// </summary>
	[DataContract]
	public class CreateHostWindowRequest : TransporterRequest
	{
		/// <summary>
		/// Gets or sets the information about this host window.
		/// </summary>
		[DataMember]
		public HostWindowConfiguration WindowConfiguration { get; set; }

		/// <summary>
		/// Gets or sets the DTM object which implements
		/// the close request handler.
		/// </summary>
		[DataMember]
		public ObjectReference CloseRequestHandler { get; set; }

		/// <summary>
		/// Gets or sets the DTM object which implements
		/// the DTM specific UI function interface. You may
		/// call <see cref="IAssetManagementSystem.GetUiFunction" />.
		/// The DTM developer has to decide which UI function is appropriate/needed.
		/// </summary>
		[DataMember]
		public ObjectReference DtmUiFunction { get; set; }

		/// <summary>
		/// Gets or sets the DTM object which is empty
		/// or implements <c>IUiStatus</c>.
		/// If the object is not empty, it implements <c>IUiStatus</c>
		/// and can be queried to provide status information to show the user
		/// e.g., for connection state, communication activity, and the like.
		/// </summary>
		[DataMember]
		public ObjectReference UiStatus { get; set; }
	}
}
