/*
 * A flat store that maps each ElementPath to one element, either a NodeElement or a ValueElement,
 * in a single dictionary. The Add methods refuse a path that is already present. The Get methods
 * throw KeyNotFoundException for a missing path and ArgumentException when the element is of the
 * other kind, while GetElementType returns ElementType.Nothing instead of throwing. The child and
 * value path lists kept by each NodeElement are separate from this dictionary, so adding or
 * removing here does not update them.
 */
using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore
{
   internal class DataStore
    {
        #region Fields
        /// <summary>
        /// Keys compare through ElementPath's overrides, which look only at the last id and the
        /// parent's id and hash the last id. Paths such as A&gt;X&gt;P and B&gt;X&gt;P therefore
        /// address the same entry.
        /// </summary>
        private readonly Dictionary<ElementPath, ElementBase> _elements;
        #endregion


        #region Constructors

        public DataStore()
        {
            _elements = new Dictionary<ElementPath, ElementBase>();
        }

        #endregion


        #region Public Methods

        public bool IsValidPath(ElementPath path)
        {
            return _elements.ContainsKey(path);
        }


        public ElementType GetElementType(ElementPath path)
        {
            // An unknown path yields ElementType.Nothing instead of an exception, so this works as
            // a combined existence and kind test.
            if (_elements.ContainsKey(path))
            {
                return _elements[path].Type;
            }
            else
            {
                return ElementType.Nothing;
            }
        }


        public NodeElement AddNode(ElementPath path, object tag, StorageClass storageClass)
        {
            // A duplicate path is rejected with ArgumentException whatever kind the existing
            // element is, so an element is never silently replaced.
            if (IsValidPath(path))
            {
                throw new ArgumentException("Path already Exists!", "path");
            }

            var element = new NodeElement(path, tag, storageClass);

            _elements[path] = element;

            return element;
        }


        public ValueElement AddValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
        {
            if (IsValidPath(path))
            {
                throw new ArgumentException("Path already Exists!", "path");
            }

            // The ValueElement constructor fills in the type's default value for the given
            // constraints.
            var element = new ValueElement(path, tag, storageClass, typeInfo, constraints);

            _elements[path] = element;

            return element;
        }


        public ElementBase GetElement(ElementPath path)
        {
            if (!_elements.ContainsKey(path))
            {
                throw new KeyNotFoundException("No Element found at " + path);
            }
            return _elements[path];
        }


        public NodeElement GetNode(ElementPath path)
        {
            // The explicit check gives a node-specific message before GetElement would throw its
            // generic one.
            if (!_elements.ContainsKey(path))
            {
                throw new KeyNotFoundException("No Node found at " + path);
            }

            var node = GetElement(path) as NodeElement;
            if (node == null)
            {
                // The path exists but holds a ValueElement.
                throw new ArgumentException("Element at Path is not a Node: " + path, "path");
            }

            return node;
        }


        public ValueElement GetValue(ElementPath path)
        {
            if (!_elements.ContainsKey(path))
            {
                throw new KeyNotFoundException("No Value found at " + path);
            }

            var value = GetElement(path) as ValueElement;
            if (value == null)
            {
                throw new ArgumentException("Element at Path is not a Value: " + path, "path");
            }

            return value;
        }


        public void Remove(ElementPath path)
        {
            // A missing path is ignored, and only this entry goes; descendants and the path in a
            // parent NodeElement's lists remain.
            _elements.Remove(path);
        }


        public void Clear()
        {
            _elements.Clear();
        }


        public void ForEachNode(Action<NodeElement> action)
        {
            // The live dictionary is enumerated, so the action must not add or remove elements, or
            // the enumeration throws InvalidOperationException.
            foreach (var element in _elements.Values)
            {
                if (ElementType.Node == element.Type)
                {
                    action((NodeElement)element);
                }
            }
        }


        public void ForEachValue(Action<ValueElement> action)
        {
            foreach (var element in _elements.Values)
            {
                if (ElementType.Value == element.Type)
                {
                    action((ValueElement)element);
                }
            }
        }

        #endregion
    }
}
