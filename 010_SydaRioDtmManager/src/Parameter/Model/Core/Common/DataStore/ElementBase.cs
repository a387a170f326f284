/*
 * Abstract base for stored elements, holding a path, an opaque tag and a storage class that are
 * all fixed at construction. Subclasses report their kind through Type, which DataStore checks
 * before casting.
 */
using System;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore
{
    internal abstract class ElementBase
    {
        #region Fields
        private readonly ElementPath _path;
        private readonly object _tag;
        private readonly StorageClass _storageClass;
        #endregion


        #region Constructors
        protected ElementBase(ElementPath path, object tag, StorageClass storageClass)
        {
            // Rejecting null here guarantees that Path is set on every element.
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            _path = path;
            // The tag may be null; it is stored as given and never inspected by this class.
            _tag = tag;
            _storageClass = storageClass;
        }
        #endregion


        #region Properties
        public ElementPath Path
        {
            get
            {
                return _path;
            }
        }


        public object Tag
        {
            get
            {
                return _tag;
            }
        }


        public StorageClass StorageClass
        {
            get
            {
                return _storageClass;
            }
        }


        public abstract ElementType Type { get; }
        #endregion
    }
}
