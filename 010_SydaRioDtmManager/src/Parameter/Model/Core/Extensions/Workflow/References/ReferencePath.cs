using System;
using System.Text;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{
    /// <summary>
    /// An <see cref="ElementPath"/> plus an flag determining whether the path is an indirection or not.
    /// </summary>
    public class ReferencePath
    {
        /// <summary>
        /// The empty reference path.
        /// </summary>
        public static readonly ReferencePath EmptyPath = new ReferencePath();

        /// <summary>
        /// Only EmptyPath has a null parent, because the public constructor replaces null with
        /// EmptyPath. That null marks the root of the chain.
        /// </summary>
        private readonly ReferencePath _parent;
        private readonly ElementPath _path;
        private readonly bool _isIndirection;

        /// <summary>
        /// Used only for EmptyPath. Its null path and parent stop the recursion in Resolve and
        /// ToString.
        /// </summary>
        private ReferencePath()
        {
            _parent = null;
            _path = null;
            _isIndirection = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferencePath"/> class.
        /// </summary>
        /// <param name="parent">The parent path.</param>
        /// <param name="path">The path to this element.</param>
        /// <param name="isIndirect">If true, this reference path is an indirection requiring indirection resolving.</param>
        public ReferencePath(ReferencePath parent, ElementPath path, bool isIndirect)
        {
            // A null parent becomes EmptyPath, so chains always end in EmptyPath and never in
            // null.
            _parent = parent ?? EmptyPath;
            _path = path;
            _isIndirection = isIndirect;
        }

        /// <summary>
        /// Gets the parent path.
        /// </summary>
        /// <value>
        /// The parent path.
        /// </value>
        public ReferencePath Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Gets the path relative to this path's parent path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public ElementPath Path
        {
            get
            {
                return _path;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this path relative to its resolved parent path needs indirection resolving.
        /// </summary>
        /// <value>
        /// If true, indirection resolving is required.
        /// </value>
        public bool IsIndirection
        {
            get
            {
                return _isIndirection;
            }
        }

        /// <summary>
        /// Adds a normal or indirectable path begining from the end of this path - the opposite of Resolve(). 
        /// when appending regular paths to regular paths the <see cref="ReferencePath"/> is simply expanded. Else
        /// <see cref="ReferencePath"/> is appended to build a new path. e.g.
        /// Build a reference path step by step.<para />
        /// <code>
        /// ReferencePath path = ReferencePath.EmptyPath;
        /// path = path.Add(new RelativePath("foo/bar/baz"), false);
        /// path = path.Add(new RelativePath("indirection/paramName/"), true);
        /// path = path.Add(new RelativePath("anotherParam"), false);
        /// path = path.Add(new RelativePath("nestedIndirection/paramName"), true);
        /// path = path.Add(new RelativePath("indirection/paramName"), true);
        /// 
        /// This results in a path with the string representation:
        /// foo/bar/baz>[indirection/paramName]>anotherParam>[nestedIndirection/paramName]>[indirection/paramName]
        /// </code>
        /// </summary>
        /// <param name="path">The path to add.</param>
        /// <param name="indirection">If true, the path added is treated as indirection.</param>
        /// <returns>The expanded path.</returns>
        public ReferencePath Add(ElementPath path, bool indirection)
        {
            // Neither the current nor the added path is an indirection: expand the current path.
            if (Parent != null && !IsIndirection && !indirection)
            {
                // Two plain segments are merged into one. Example: "foo" then "bar" become the
                // single segment "foo/bar" instead of "foo>bar".
                return new ReferencePath(Parent, PathFactory.Create(Path, path), false);
            }
            
            // Indirections always start a new link, so each one is resolved on its own. EmptyPath
            // also always gets a new link, because its Parent is null.
            return new ReferencePath(this, path, indirection);
        }

        /// <summary>
        /// Adds a ElementPath. Indirections are not resolved. 
        /// </summary>
        /// <param name="path">The path to add.</param>
        /// <returns>The expanded path.</returns>
        public ReferencePath Add(ElementPath path)
        {
            /*
             * Intentionally this can result in:
             * "foo/bar/baz[ind]/abc" => [[ind], #abc]
             * of "foo[ind]/abc[ind]" => [[ind], #abc, [ind]]
             */
            return new ReferencePath(this, path, false);
        }

        /// <summary>
        /// Resolves the path relating to a path resolver that resolves indirection paths..
        /// </summary>
        /// <param name="resolver">The <see cref="IndirectionResolver"/> to be used for resolving indirections.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="resolver"/> is null.</exception>
        /// <returns>The path with resolved indirections.</returns>
        public ElementPath Resolve(IndirectionResolver resolver)
        {
            if (resolver == null)
            {
                // Checked even when the chain has no indirections, so a missing resolver is always
                // reported.
                throw new ArgumentNullException("resolver");
            }

            // should normally build up a path: "parent.parent/.../parentX/myPath"
            ElementPath resolvedPath = PathFactory.EmptyPath();
            if (Parent == null)
            {
                return resolvedPath;
            }

            // Ancestors are resolved first, so the result reads from the root: for "a>[b]>c" it is
            // a, then resolver(b), then c.
            if (ReferenceEquals(Parent, EmptyPath) == false)
            {
                resolvedPath = PathFactory.Create(resolvedPath, Parent.Resolve(resolver));
            }

            // Only indirection segments go through resolver. Plain segments are used as they are.
            resolvedPath = PathFactory.Create(resolvedPath, IsIndirection ? resolver(Path) : Path);

            return resolvedPath;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ToStringImpl(new StringBuilder()).ToString();
        }

        private StringBuilder ToStringImpl(StringBuilder sb)
        {
            if (Parent == null)
            {
                return sb;
            }

            // Ancestors are written first, with '>' between links. The EmptyPath root itself is
            // never printed.
            if (ReferenceEquals(Parent, EmptyPath) == false)
            {
                Parent.ToStringImpl(sb);
                sb.Append('>');
            }

            if (IsIndirection)
            {
                // Indirections are printed in brackets, for example
                // "foo/bar>[indirection/paramName]".
                sb.Append('[').Append(Path.ToString()).Append(']');
            }
            else
            {
                sb.Append(Path.ToString());
            }

            return sb;
        }
    }
}
