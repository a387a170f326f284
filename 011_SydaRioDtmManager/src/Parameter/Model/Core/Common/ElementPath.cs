/*
 * Models a hierarchical path as a chain of nodes, each keeping a reference to its parent path,
 * while subclasses supply emptiness, node comparison, string rendering and an identifier. Length
 * is derived lazily from the parent chain, IsParentOf climbs the longer path to equal depth before
 * comparing, and equality looks at the node and its immediate parent.
 */
using System;
using System.Text;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    public abstract class ElementPath
    {
        protected readonly ElementPath _parent;
        /// <summary>
        /// Cached depth; zero means not yet computed, because any non-empty path has a depth of at
        /// least one.
        /// </summary>
        private int _length;

        public ElementPath(ElementPath parentPath)
        {
            _parent = parentPath;
        }

        public ElementPath Parent
        {
            get { return _parent; }
        }

        protected abstract bool GetIsEmptyPath();

        public bool IsEmptyPath
        {
            get { return GetIsEmptyPath(); }
        }

        protected internal abstract StringBuilder ToStringImpl(StringBuilder sb);
        protected abstract bool CompareTo(ElementPath other);
        protected abstract object GetIdObject();

        public int Length
        {
            get
            {
                // An empty path always reports 0; a path whose parent is empty gets 0 + 1 = 1, and
                // its child gets 2.
                if (!IsEmptyPath && _length == 0)
                    _length = Parent.Length + 1;
                return _length;
            }
        }

        public bool IsParentOf(ElementPath path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            int thisLength = Length;
            int otherLength = path.Length;

            if (otherLength <= thisLength)
                return false;

            // Climbs the other path until its depth matches this one, so depths 2 and 5 climb
            // three parents.
            while(otherLength-- > thisLength)
            {
                path = path.Parent;
            }

            return Equals(path);
        }

        public bool IsEqualOrParentOf(ElementPath path)
        {
            return path == this || IsParentOf(path);
        }

        public static bool operator ==(ElementPath first, ElementPath second)
        {
            // Both ElementPath's points to the same memory location or both are nulls.
            if (ReferenceEquals(first, second))
                return true;

            // If only one of two is null the become non-equal.
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
                return false;

            bool firstIsEmpty = first.GetIsEmptyPath();
            bool secondIsEmpty = second.GetIsEmptyPath();
            // Two empty paths are equal whatever their concrete types.
            if (firstIsEmpty && secondIsEmpty)
                return true;
            if (firstIsEmpty || secondIsEmpty)
                return false;

            bool result = first.CompareTo(second);
            // Only the immediate parents are compared through CompareTo, not the whole chain.
            if (first.Parent != null)
                result = result & first.Parent.CompareTo(second.Parent);

            return result;
        }

        public static bool operator !=(ElementPath first, ElementPath second)
        {
            return !(first == second);
        }

        public object Id
        {
            get { return GetIdObject();}
        }
    }
}
