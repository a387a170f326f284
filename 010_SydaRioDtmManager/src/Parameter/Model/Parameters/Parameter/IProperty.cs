using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Globalization;
using System;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Parameter
{
    /// <summary>
    /// If you want to be able to read and write parameters you have to implement the <see
    /// cref="IProperty"/> interface.
    /// </summary>
    public interface IProperty
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        ushort Id { get; }

        /// <summary>
        /// Gets the type info.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="readAccess">The read access.</param>
        /// <returns></returns>
        ITypeInfo GetTypeInfo(ElementPath basePath, IReadAccess readAccess);

        /// <summary>
        /// Reads the specified base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="readAccess">The read access.</param>
        /// <returns>The object <see cref="object"/> to read</returns>
        object Read(ElementPath basePath, IReadAccess readAccess);

        /// <summary>
        /// Writes the specified base path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="value">The value.</param>
        /// <param name="writeAccess">The write access.</param>
        /// <param name="valueSource">The value source.</param>
        void Write(ElementPath basePath, object value, IWriteAccess writeAccess, ValueSource valueSource);

        /// <summary>
        /// Determines whether [the IProperty] [is dirty] [the specified
        /// <see cref="ElementPath"/>] specified path.
        /// </summary>
        /// <param name="basePath">The base path.</param>
        /// <param name="checkWorkingCopyDirty">The check working copy dirty.</param>
        /// <returns>true if the property is dirty.</returns>
        bool IsDirty(ElementPath basePath, Predicate<ElementPath> checkWorkingCopyDirty);
    }
}
