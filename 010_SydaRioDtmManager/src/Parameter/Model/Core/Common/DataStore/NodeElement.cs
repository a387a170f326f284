/*
 * A node in the store that records the paths of its direct children and of its values in two
 * separate lists, while the elements themselves live in DataStore. Adding a path checks that it
 * lies below this node and ignores duplicates. Removing goes by the last id only, and the ForEach
 * methods pass each recorded path to a callback in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore
{
    internal class NodeElement : ElementBase
    {
        #region Fields
        private readonly List<ElementPath> _children;
        private readonly List<ElementPath> _values;
        #endregion


        #region Constructors

        public NodeElement(ElementPath path, object tag, StorageClass storageClass)
            : base(path, tag, storageClass)
        {
            _children = new List<ElementPath>();
            _values = new List<ElementPath>();
        }
        #endregion


        #region Type
        public override ElementType Type
        {
            get
            {
                return ElementType.Node;
            }
        }
        #endregion


        #region Public Methods

        public void AddChild(ElementPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // IsParentOf accepts any deeper path whose ancestor at this node's depth has the same
            // id, so node A>B also accepts A>B>C>D, not only direct children.
            if (!Path.IsParentOf(path))
            {
                throw new ArgumentException("Path mismatch, cannot add Child.");
            }

            // Contains uses ElementPath equality, so an equal path already recorded is not added
            // again.
            if (!_children.Contains(path))
            {
                _children.Add(path);
            }
        }


        public void RemoveChild(object id)
        {
            // Matching uses object.Equals on the last id alone, so a boxed ushort 5 does not match
            // an int 5; only the first match is removed, and no match is a no-op.
            var path = _children.FirstOrDefault(it => it.Id.Equals(id));
            if (path != null)
            {
                _children.Remove(path);
            }
        }


        public void AddValue(ElementPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (!Path.IsParentOf(path))
            {
                throw new ArgumentException("Path mismatch, cannot add value.");
            }

            if (!_values.Contains(path))
            {
                _values.Add(path);
            }
        }


        public void RemoveValue(object id)
        {
            var path = _values.FirstOrDefault(it => it.Id.Equals(id));
            if (path != null)
            {
                _values.Remove(path);
            }
        }


        /// <summary>
        /// Clears only the recorded path lists; the elements in DataStore stay.
        /// </summary>
        public void Clear()
        {
            _children.Clear();
            _values.Clear();
        }


        public void ForEachChild(PathAction action)
        {
            // The live list is enumerated, so a callback that adds or removes children on this
            // node makes the enumeration throw InvalidOperationException.
            foreach (ElementPath childPath in _children)
            {
                action(childPath);
            }
        }


        public void ForEachValue(PathAction action)
        {
            foreach (ElementPath valuePath in _values)
            {
                action(valuePath);
            }
        }

        #endregion
    }
}
