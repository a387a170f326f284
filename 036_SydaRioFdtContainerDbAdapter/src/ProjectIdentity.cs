using System;

namespace SydaRio.FdtContainer.DbAdapter
{
    /// <summary>
    /// Pairs a project's display name with its unique id. Both are fixed at construction and never
    /// change afterwards.
    /// </summary>
    internal class ProjectIdentity
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectIdentity"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="id">The id.</param>
        public ProjectIdentity(string name, Guid id)
        {
            Name = name;
            Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectIdentity"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ProjectIdentity(string name)
        {
            Name = name;
            // A new project gets a fresh random id. The record uses this id to name its bulk data
            // folder.
            Id = Guid.NewGuid();
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; private set; }

        #endregion
    }

}
