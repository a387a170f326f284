/*
 * Empty response type that adds no members to TransporterResponse.
 */
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	[DataContract]
	public class InitializeResponse : TransporterResponse
	{
	}
}
