// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>A text value.</summary>
    [DataContract]
    public class StringValue : DataValue
    {
        public StringValue(string value)
        {
            Text = value;
        }

        [DataMember]
        public string Text { get; set; }

        public override object Value => Text;
    }
}
