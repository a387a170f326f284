/*
 * One comparison row: the group and path label split from a detail, its descriptor, and both
 * compared values.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    public class DatasetComparison
    {
        public string GroupLabel { get; set; }
        public string Label { get; set; }
        public string Descriptor { get; set; }
        public string ValueInInstanceDataSet { get; set; }
        public string ValueInReference { get; set; }
    }
}
