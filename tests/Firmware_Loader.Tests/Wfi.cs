/*
 * Builds a gzip-compressed tar archive in the temp folder holding an XML manifest and then one
 * image entry, and returns its path. The manifest's filesize comes from declaredSize when given
 * and from the image length otherwise, so a test can declare a size that disagrees with the bytes;
 * Add writes each entry's header, data and close in that order.
 */
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Firmware_Loader.Tests
{
    /// <summary>Writes a firmware package: a tar.gz holding the manifest and one image file.</summary>
    internal static class Wfi
    {
        internal static string Make(string imageName, byte[] image, string version = "1.1.0", long? declaredSize = null)
        {
            var manifest = "<FirmwareLoader><FirmwareImages parameterID=\"4711\" version=\"" + version + "\" count=\"1\">" +
                "<FirmwareImage description=\"ACT20C-GWT-100-MTCP\" name=\"" + imageName + "\" target=\"gateway\" version=\"" + version +
                "\" filesize=\"" + (declaredSize ?? image.Length) + "\" filetype=\"bin\" useforupdate=\"true\"/></FirmwareImages></FirmwareLoader>";
            // The file name comes from imageName alone, so two calls with the same name write the
            // same file.
            var path = Path.Combine(Path.GetTempPath(), imageName + ".wfi");
            using(var tar = new TarOutputStream(new GZipOutputStream(File.Create(path)), Encoding.ASCII))
            {
                Add(tar, "manifest.xml", Encoding.UTF8.GetBytes(manifest));
                Add(tar, imageName, image);
            }
            return path;
        }

        private static void Add(TarOutputStream tar, string name, byte[] data)
        {
            var entry = TarEntry.CreateTarEntry(name);
            // The size must be set before PutNextEntry writes the header and must match the bytes
            // written before CloseEntry.
            entry.Size = data.Length;
            tar.PutNextEntry(entry);
            tar.Write(data, 0, data.Length);
            tar.CloseEntry();
        }
    }
}
