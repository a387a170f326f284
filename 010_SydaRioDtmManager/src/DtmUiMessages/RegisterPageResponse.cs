/*
 * Response type that adds no members to DtmResponseMessage.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using Cynorix.Dtm;

    public class RegisterPageResponse : DtmResponseMessage
    {
    }
}
