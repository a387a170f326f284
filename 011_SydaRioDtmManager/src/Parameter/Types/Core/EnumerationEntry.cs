/*
 * An integer value with a caption token, both fixed at construction, plus a freely settable Tag
 * object for caller data.
 */
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public class EnumerationEntry
    {
        public EnumerationEntry(int value, ResourceToken caption)
        {
            Value = value;
            Caption = caption;
        }

        public int Value { get; private set; }

        public ResourceToken Caption { get; private set; }

        public object Tag { get; set; }
    }
}
