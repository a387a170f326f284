using System;
using System.Collections.Generic;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common
{
    /// <summary>
    /// Static helpers for building paths. Every typed level sits on an empty root or on a parent
    /// the caller passes in.
    /// </summary>
    public abstract class PathFactory
    {
        #region Constructors

        protected PathFactory()
        {
        }

        #endregion


        #region Public Methods

        public static ElementPath EmptyPath()
        {
            return new EmptyElementPath();
        }


        public static ElementPath WildcardPath()
        {
            return new WildcardElementPath();
        }


        /// <summary>
        /// Each part becomes an ElementPath&lt;object&gt; level, whatever its runtime type, because
        /// the parts arrive as object[]. A null or empty parts array yields just the empty root.
        /// </summary>
        public static ElementPath CreatePartial(params object[] pathParts)
        {
            if (pathParts != null)
            {
                return Append(EmptyPath(), pathParts);
            }

            return EmptyPath();
        }


        /// <summary>
        /// Throws ArgumentNullException for a null parent or a null parts list. Each part is
        /// appended as an ElementPath&lt;object&gt; level.
        /// </summary>
        public static ElementPath Create(ElementPath parent, params object[] pathParts)
        {
            return Append(parent, pathParts);
        }


        public static ElementPath Create(ElementPath parent, IEnumerable<object> pathParts)
        {
            return Append(parent, pathParts);
        }


        /// <summary>
        /// Create a new path that contains the path of 'path2' appended to the path 'path1'.
        /// Example: 
        /// If path1 = x > y > z
        /// and path2 = a > b > c
        /// then the resulting path is x > y > z > a > b > c
        /// </summary>
        /// <param name="path1">The first path.</param>
        /// <param name="path2">The second path.</param>
        /// <returns>A new path which is the appended path of both paths.</returns>
        public static ElementPath Create(ElementPath path1, ElementPath path2)
        {
            if (path1 == null)
            {
                throw new ArgumentNullException("path1");
            }

            if (path2 == null)
            {
                throw new ArgumentNullException("path2");
            }

            // Insert all parts and its parents on top of 'path1'
            if (!path2.IsEmptyPath)
            {
                // Rebuilds path2's parent chain on top of path1 by recursion, then appends path2's
                // id; path2's own root is dropped. The copied levels are ElementPath<object>,
                // whatever their type was in path2. An empty or wildcard path2 returns path1
                // unchanged.
                return Create(Create(path1, path2.Parent), path2.Id);
            }

            return path1;
        }
        #endregion


        #region Private Methods

        private static ElementPath Append<TIdType>(ElementPath parent, IEnumerable<TIdType> pathParts)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (pathParts == null)
            {
                throw new ArgumentNullException("pathParts");
            }

            ElementPath resultPath = parent;
            foreach (TIdType id in pathParts)
            {
                resultPath = new ElementPath<TIdType>(resultPath, id);
            }

            return resultPath;
        }
        #endregion
    }
}
