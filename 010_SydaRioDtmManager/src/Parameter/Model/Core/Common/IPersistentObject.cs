/*
 * Writes an object to a stream, reads it back, and reports unsaved changes.
 */
using System.IO;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    public interface IPersistentObject
    {
        bool IsDirty { get; }

        void WriteTo(Stream outStream);

        void ReadFrom(Stream inStream);
    }
}
