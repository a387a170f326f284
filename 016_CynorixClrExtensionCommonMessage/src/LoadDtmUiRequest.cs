/*
 * Request carrying what is needed to load a DTM user interface: root path, assembly info, UI
 * culture and a UiFunctionInfo. Create writes the UiFunctionInfo with a DataContractSerializer for
 * its runtime type and stores that type's assembly-qualified name. Resolve reads the bytes back
 * with a serializer built from that stored name, so the two members only make sense as a pair.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Fdt.Deployment;
using Cynorix.Dtm;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class LoadDtmUiRequest : TransporterRequest
	{
		[DataMember]
		public string DtmRootPath { get; set; }

		[DataMember]
		public Fdt.Deployment.AssemblyInfo AssemblyInfo { get; set; }

		[DataMember]
		public string UiFunctionInfoType { get; set; }

		/// <summary>
		/// Holds the DataContractSerializer output; stays null when Create could not serialize the
		/// info.
		/// </summary>
		[DataMember]
		private byte[] SerializedUiFunctionInfo { get; set; }

		[DataMember]
		public string UiCulture { get; set; }

		public static LoadDtmUiRequest Create(string dtmRootPath, UiFunctionInfo uiFunctionInfo, Fdt.Deployment.AssemblyInfo assemblyInfo)
		{
			if (uiFunctionInfo == null)
			{
				throw new ArgumentNullException("uiFunctionInfo");
			}

			if (assemblyInfo == null)
			{
				throw new ArgumentNullException("assemblyInfo");
			}

			// UiCulture is taken from the calling thread's current UI culture at the moment Create
			// runs.
			LoadDtmUiRequest result = new LoadDtmUiRequest
										{
											DtmRootPath = dtmRootPath,
											UiFunctionInfoType = uiFunctionInfo.GetType().AssemblyQualifiedName,
											AssemblyInfo = assemblyInfo,
											UiCulture = Thread.CurrentThread.CurrentUICulture.Name
										};

			// An InvalidDataContractException or SerializationException here still returns the
			// request, only without serialized info.
			try
			{
				DataContractSerializer ser = new DataContractSerializer(uiFunctionInfo.GetType());
				using (MemoryStream memoryStream = new MemoryStream())
				{
					ser.WriteObject(memoryStream, uiFunctionInfo);
					result.SerializedUiFunctionInfo = memoryStream.ToArray();
				}
			}
			catch (InvalidDataContractException)
			{
			}
			catch (SerializationException)
			{
			}

			return result;
		}

		public static UiFunctionInfo Resolve(LoadDtmUiRequest loadDtmUiRequest)
		{
			if (loadDtmUiRequest == null)
			{
				return null;
			}

			UiFunctionInfo result = null;

			try
			{
				// Without stored bytes, Resolve returns null rather than throwing.
				if (loadDtmUiRequest.SerializedUiFunctionInfo != null)
				{
					using (MemoryStream memoryStream = new MemoryStream(loadDtmUiRequest.SerializedUiFunctionInfo, false))
					{
						// Type.GetType resolves the stored assembly-qualified name; only
						// InvalidDataContractException is caught, so other serializer errors reach
						// the caller.
						result = (UiFunctionInfo)new DataContractSerializer(Type.GetType(loadDtmUiRequest.UiFunctionInfoType)).ReadObject(memoryStream);
					}
				}
			}
			catch (InvalidDataContractException)
			{
			}

			return result;
		}
	}
}
