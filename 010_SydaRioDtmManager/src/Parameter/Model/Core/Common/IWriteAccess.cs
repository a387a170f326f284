/*
 * Changes an element tree addressed by ElementPath: creating nodes and typed values, which return
 * paths, removing elements, clearing, and setting values, optionally with a value source.
 */
using SydaRio.DtmManager.Parameter.Model.Parameters;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    public interface IWriteAccess
    {
        ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass);

        ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints);

        void Remove(ElementPath path);

        void Clear();

        void SetValue(ElementPath path, object value);

        void SetValue(ElementPath path, object value, Parameters.WorkingCopy.ValueSource source);
    }
}
