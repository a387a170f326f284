using System;

namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    /// Specifies the type of collection access.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Indicates that the annotated value is not used for data reading or content modification
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the annotated value might be used for data reading
        /// </summary>
        Read = 1,

        /// <summary>
        /// Indicates that the annotated value might be used for content modification
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        /// Indicates that the annotated value might be changed
        /// </summary>
        UpdatedContent = 4 | ModifyExistingContent
    }
}
