using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    /// <summary>
    /// Abstract level of a path, linked from leaf to root through Parent, with one id per level.
    /// Subclasses decide emptiness, how ids compare and the text form.
    /// </summary>
    public abstract class ElementPath
    {
        #region Fields
        protected readonly ElementPath _parent;
        private int _length;
        #endregion

        #region Constructors
        protected ElementPath(ElementPath parentPath)
        {
            _parent = parentPath;
        }
        #endregion

        #region Properties
        public ElementPath Parent
        {
            get
            {
                return _parent;
            }
        }


        public bool IsEmptyPath
        {
            get
            {
                return GetIsEmptyPath();
            }
        }


        /// <summary>
        /// Depth below a root that has no parent; a root has length 0. Example: empty &gt; "a" &gt;
        /// 5 has length 2. It is computed on the first read by walking the parents, then cached,
        /// which holds because the parent never changes.
        /// </summary>
        public int Length
        {
            get
            {
                if (_parent != null && _length == 0)
                {
                    _length = Parent.Length + 1;
                }
                return _length;
            }
        }


        public object Id
        {
            get
            {
                return GetIdObject();
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// True only when path is strictly deeper than this one and its ancestor at this depth
        /// compares equal. CompareTo looks at that level's id only, so the levels above it are not
        /// checked. Throws on null.
        /// </summary>
        public bool IsParentOf(ElementPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            int thisCount = Length;
            int pathCount = path.Length;

            // Path is obviously no parent path since it's equal or less deeper than this path
            // or the parent is null (i.e. the same root name, but different object)
            if (pathCount <= thisCount) 
            {
                return false;
            }

            // Step up in the path until we have the same number of items in that path as 'this'
            // Abort if parent is null
            while (pathCount > thisCount && path.Parent != null)
            {
                path = path.Parent;
                pathCount--;
            }

            // Compare the paths that are now hopefully the same length
            return CompareTo(path);
        }


        public bool IsEqualOrParentOf(ElementPath path)
        {
            return (path == this) || IsParentOf(path);
        }
        #endregion


        #region Operators

        /// <summary>
        /// Paths are equal when the last id and the parent's id match. Only the two lowest levels
        /// count, not the whole chain.
        /// </summary>
        public static bool operator ==(ElementPath first, ElementPath second)
        {
            // If this call comes from being called when one of the paths might not yet has been set 
            // then -> path = null

            // Are these instances the same?
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            // Cannot be equal if one instance is null
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            {
                return false;
            }

            // Are these instances pointing to the same entity?
            bool firstIsEmpty = first.GetIsEmptyPath();
            bool secondIsEmpty = second.GetIsEmptyPath();
            // Wildcard paths also report themselves as empty, so an empty root and a wildcard
            // compare equal here.
            if (firstIsEmpty && secondIsEmpty) // If both have -> empty path
                return true; // cannot have same id, but is not wildcard

            if (firstIsEmpty || secondIsEmpty) // If one has -> means the target path reached the root
                return false; // cannot have same id, but is not wildcards


            bool pathEqual = first.CompareTo(second); // If both have -> valid path
            // A typed level always has a parent when built through PathFactory. An empty or
            // wildcard root on the second side makes the parent comparison false.
            if (first.Parent != null)
            {
                pathEqual &= first.Parent.CompareTo(second.Parent);
            }
            return pathEqual;
        }


        public static bool operator !=(ElementPath first, ElementPath second)
        {
            return !(first == second);
        }

        #endregion


        #region Methods

        protected bool Equals(ElementPath other)
        {
            return Equals(_parent, other._parent) && _length == other._length;
        }


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ElementPath) obj);
        }


        /// <summary>
        /// All three concrete subclasses override this.
        /// </summary>
        public override int GetHashCode()
        {
            return ((_parent != null ? _parent.GetHashCode() : 0) * 397) ^ _length;
        }

        protected abstract bool GetIsEmptyPath();
        protected internal abstract StringBuilder ToStringImpl(StringBuilder sb);
        protected abstract bool CompareTo(ElementPath other);
        protected abstract object GetIdObject();

        #endregion
    }

    /// <summary>
    /// Root of a full path. Its id is the empty string, it has no parent, and it reports itself as
    /// empty.
    /// </summary>
    public sealed class EmptyElementPath : ElementPath
    {
        #region Fields
        readonly int _hashCode;
        readonly string _id;
        #endregion

        #region Constructors
        public EmptyElementPath()
            : base(null)
        {
            _id = string.Empty;
            _hashCode = EqualityComparer<string>.Default.GetHashCode(_id);
        }
        #endregion


        #region Methods

        protected override bool GetIsEmptyPath()
        {
            return true;
        }

        /// <summary>
        /// Ignores sb and starts a new builder holding the empty id, so a typed path's text starts
        /// with the separator. Example: empty &gt; "a" &gt; 5 prints "&gt;a&gt;5".
        /// </summary>
        protected internal override StringBuilder ToStringImpl(StringBuilder sb)
        {
            return new StringBuilder(_id);
        }

        protected override bool CompareTo(ElementPath other)
        {
            if (other is EmptyElementPath)
            {
                return true;
            }
            return false;
        }

        protected override object GetIdObject()
        {
            return _id;
        }


        public override int GetHashCode()
        {
            return _hashCode;
        }
        #endregion
    }



    /// <summary>
    /// Root that stands for any path. CompareTo accepts every other path, and it reports itself as
    /// empty like the empty root.
    /// </summary>
    public sealed class WildcardElementPath : ElementPath
    {
        #region Fields
        readonly int _hashCode;
        readonly string _id;
        #endregion

        #region Constructors
        public WildcardElementPath()
            : base(null)
        {
            _id = "*";
            _hashCode = EqualityComparer<string>.Default.GetHashCode(_id);
        }
        #endregion


        #region Methods

        protected override bool GetIsEmptyPath()
        {
            return true;
        }

        /// <summary>
        /// A path built on this root prints as "*&gt;a&gt;5".
        /// </summary>
        protected internal override StringBuilder ToStringImpl(StringBuilder sb)
        {
            return new StringBuilder(_id);
        }

        protected override bool CompareTo(ElementPath other)
        {
            return true;
        }

        protected override object GetIdObject()
        {
            return _id;
        }


        public override int GetHashCode()
        {
            return _hashCode;
        }
        #endregion
    }


    /// <summary>
    /// One level holding an id of type TIdType above a parent. The constructor is internal, so code
    /// outside the assembly gets these paths from PathFactory.
    /// </summary>
    public sealed class ElementPath<TIdType> : ElementPath
    {
        #region Fields
        readonly TIdType _id;
        bool _hasHashCode;
        int _hashCode;
        #endregion


        #region Constructors
        internal ElementPath(ElementPath parentPath, TIdType id)
            : base(parentPath)
        {
            _id = id;
        }
        #endregion


        #region Methods

        protected override object GetIdObject()
        {
            return _id;
        }

        /// <summary>
        /// Delegates to operator ==, so dictionary lookups match on the lowest two levels.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (this == (obj as ElementPath<TIdType>));
        }


        /// <summary>
        /// Hashes this level's id only, since equality looks at no more than the ids. The result is
        /// cached on first use, which holds because the id and parent are readonly.
        /// </summary>
        public override int GetHashCode()
        {
            if (!_hasHashCode)
            {
                int hashTemp;
                if (IsEmptyPath)
                {
                    hashTemp = 0;
                }
                else
                {
                    hashTemp = EqualityComparer<TIdType>.Default.GetHashCode((TIdType) Id);
                }
                _hashCode = hashTemp;
                _hasHashCode = true;
            }

            return _hashCode;
        }


        public override string ToString()
        {
            return ToStringImpl(new StringBuilder()).ToString();
        }

        protected override bool GetIsEmptyPath()
        {
            return false;
        }

        /// <summary>
        /// Compares this level only. It is false for a level with a different id type, so an
        /// ElementPath&lt;object&gt; level never matches an ElementPath&lt;ushort&gt; or
        /// ElementPath&lt;string&gt; level, even for the same value.
        /// </summary>
        protected override bool CompareTo(ElementPath other)
        {
            var typedOther = other as ElementPath<TIdType>;
            if (typedOther == null)
            {
                return false;
            }

            return Id.Equals(typedOther.Id);
        }


        protected internal override StringBuilder ToStringImpl(StringBuilder sb)
        {
            if (IsEmptyPath)
            {
                return sb.Append('*');
            }
            return Parent.ToStringImpl(sb).Append('>').Append(Id);
        }
        #endregion
    }
}
