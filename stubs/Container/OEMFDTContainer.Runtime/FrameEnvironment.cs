// Stand-in for the frame environment a project view runs in: its message GUI and its own channels.
namespace OEMFDTContainer.Runtime
{
    public class FrameEnvironment : IEnvironment
    {
        public FrameEnvironment(IEnvironmentGui environmentGui, IEnvironmentCommChannels commChannels)
        {
            EnvironmentGui = environmentGui;
            EnvironmentCommChannels = commChannels;
        }

        public IEnvironmentGui EnvironmentGui { get; private set; }

        public IEnvironmentCommChannels EnvironmentCommChannels { get; private set; }

        /// <summary>This stand-in keeps projects in files (FrameProject), not in a database.</summary>
        public IDBAdapter2 Database
        {
            get { return null; }
        }
    }
}
