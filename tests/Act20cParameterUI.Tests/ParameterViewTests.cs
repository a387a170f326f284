using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Act20cParameterUI.Tests
{
    public class ParameterViewTests
    {
        [Fact]
        public void InitBuildsOnlineNavigation()
        {
            var dtm = new DtmStandIn();
            using (var frame = new Frame(new ParameterView(), dtm, "2"))
            {
                Assert.True(frame.Initialized);
                System.Console.WriteLine("LOG: " + string.Join("\n", ((ParameterView)frame.View).ViewModel.LogService.Messages));
                var tree = frame.Find<TreeView>("NavigationTree");
                var roots = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                Assert.Equal(8, roots.Length);
                Assert.Contains("UI_TEXT_NAVIGATION_AREA_PARAMETER_ONLINE", roots);
            }
        }
    }
}
