// Stand-in for the container's InteractionManagerConfigLoader: reads the interaction manager configuration
// the container keeps beside its assembly (InteractionManager.config, data-contract XML); without that
// file the configuration's defaults apply.
using System.IO;
using System.Runtime.Serialization;
using Cynorix.InteractionManagement.Configuration;

namespace OEMFDTContainer.Runtime.Fdt2Runtime.InteractionManagers
{
    public static class InteractionManagerConfigLoader
    {
        public const string ConfigurationFileName = "InteractionManager.config";

        public static InteractionManagerConfiguration LoadConfiguration()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(InteractionManagerConfigLoader).Assembly.Location), ConfigurationFileName);
            if (!File.Exists(path))
            {
                return new InteractionManagerConfiguration();
            }

            using (Stream stream = File.OpenRead(path))
            {
                return (InteractionManagerConfiguration)new DataContractSerializer(typeof(InteractionManagerConfiguration)).ReadObject(stream);
            }
        }
    }
}
