/*
 * Splits a data model into read and write access. The read side answers queries for one path
 * (validity, element type, tag, storage class, type info, constraints, value) and walks nodes or
 * values, across the whole model or under one path, calling a PathAction for each.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    public interface IDataModel
    {
        IReadAccess ReadAccess { get; }

        IWriteAccess WriteAccess { get; }
    }

    public interface IReadAccess
    {
        bool IsValidPath(ElementPath path);

        ElementType GetElementType(ElementPath path);

        object GetTag(ElementPath path);

        StorageClass GetStorageClass(ElementPath path);

        ITypeInfo GetTypeInfo(ElementPath path);

        object GetConstraints(ElementPath path);

        object GetValue(ElementPath path);

        void ForEachNode(PathAction action);

        void ForEachValue(PathAction action);

        void ForEachSubNodeAt(ElementPath path, PathAction action);

        void ForEachValueAt(ElementPath path, PathAction action);
    }
}
