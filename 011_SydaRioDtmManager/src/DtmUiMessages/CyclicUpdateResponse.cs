/*
 * Serializable reply to a cyclic update request, with no fields of its own.
 */
using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
	[DataContract]
   public class CyclicUpdateResponse : DtmResponseMessage
	{
	}
}
