/*
 * Fills the about dialog from the executing assembly's title, product, company and description
 * attributes, its version number and the logo resource.
 */
using System.Reflection;
using System.Windows.Forms;
using Firmware_Loader.Properties;

namespace Firmware_Loader.UIs
{
    /// <summary>
    /// About dialog: product, version, company and description from the assembly's attributes.
    /// </summary>
    public partial class TelsarelAboutBox
        : Form
    {
        public TelsarelAboutBox()
        {
            InitializeComponent();
            var assembly = Assembly.GetExecutingAssembly();
            // A missing attribute yields null through ?., which leaves a label empty or the title
            // as just "About ".
            Text = "About " + Attribute<AssemblyTitleAttribute>(assembly)?.Title;
            LabelProduct.Text = Attribute<AssemblyProductAttribute>(assembly)?.Product;
            LabelVersion.Text = "Version " + assembly.GetName().Version;
            LabelCompany.Text = Attribute<AssemblyCompanyAttribute>(assembly)?.Company;
            TextDescription.Text = Attribute<AssemblyDescriptionAttribute>(assembly)?.Description;
            PictureLogo.Image = Resources.logo;
        }

        private static T Attribute<T>(Assembly assembly) where T : System.Attribute
        {
            // Passing false reads only the attributes declared on the assembly itself, and the
            // first one found is used.
            var attributes = assembly.GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? null : (T)attributes[0];
        }
    }
}
