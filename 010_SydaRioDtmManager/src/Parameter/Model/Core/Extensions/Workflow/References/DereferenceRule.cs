using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{
    /// <summary>
    /// <see cref="IRule"/> that dereferences reference paths.
    /// 
    /// This rule applies to all operations that request a path. These include operations
    /// which are based on an <see cref="ElementPath"/>.
    ///  
    /// <para/>
    /// If an <see cref="ElementPath"/> points to an element
    /// that is an element into a <see cref="ReferenceType{TIdType}"/> it is replaced with a path 
    /// that resolves the respective reference path.
    /// <para/>
    /// Such references can be located anywhere in the parameter tree.
    /// If a referenced parameter is also a reference it is resolved followingly.
    /// <para/>
    /// For example consider the following tree where
    /// pathAType id a ReferenceType and pathBType is no ReferenceType.
    /// <para>
    /// * root<br />
    ///  +-* containerA<br />
    ///  |  \-* x, value, pathAType = "../containerC/foo"<br />
    ///  +-* containerB<br />
    ///  |  +-* y, value, pathBType = 42<br />
    ///  |  \-* z, value, pathAType = "../x"<br />
    ///  \-* containerC<br />
    ///    \-* foo, value, pathBType = "../../containerB/y"<br />
    ///  </para>
    /// Dereferencing path <literal>"/containerB/z"</literal> would proceed as follows:<para/>
    /// <list type="bullet">
    /// <item><description><literal>"/containerB/z"</literal> isn't a reference, but the path to a reference.
    /// As a result the rule is applied and returns path <literal>"/containerA/x"</literal>.</description></item>
    /// <item><description><literal>"/containerA/x"</literal> references a ElementType {TIdType} and the rule is applied and returns
    /// <literal>"/containerC/foo"</literal>.</description></item>
    /// <item><description>Similarly <literal>"/containerC/foo"</literal> is resolved to
    /// <literal>"/containerB/y"</literal>. But since <literal>"/containerB/y"</literal> does contain no reference
    /// the rule returns it without any changes.</description></item>
    /// <item><description>The rule now detects that no reference path was requested and flag the request as resolved without applying the rule.</description></item>
    /// </list>
    /// </summary>
    public class DereferenceRule<TIdType> : IRule
    {
        /// <summary>
        /// Turns each indirection path into a concrete path against the read access it is given.
        /// </summary>
        private readonly PathResolver<TIdType> _resolver;

        /// <summary>Initializes a new instance of the <see cref="DereferenceRule{TIdType}"/> class.</summary>
        /// <param name="resolver">The PathResolver.</param>
        /// <exception cref="System.ArgumentException">resolver</exception> <exception cref="ArgumentException">Thrown when <paramref name="resolver"/> is null.</exception>
        public DereferenceRule(PathResolver<TIdType> resolver)
        {
            // Null is rejected with ArgumentException, not ArgumentNullException.
            if (resolver == null)
            {
                throw new ArgumentException("Argument is null", "resolver");
            }

            _resolver = resolver;
        }

        /// <summary>Gets the assigned Precedence.</summary>
        /// <value>The protocol property is always negative, so that all dereferencing takes place first.</value>
        public int Precedence
        {
            // int.MinValue puts this rule before every other rule, so later rules only ever see
            // dereferenced paths.
            get
            {
                // Run before everything else.
                return int.MinValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether other rules will be applied to the applied value.
        /// </summary>
        /// <value>
        /// Returns false.<para/>
        /// 
        /// A dereferenced path does not need to be evaluated by other rules such as e. g. <see cref="WriteAccessRule"/> 
        /// (which could throw access denied exceptions on respective values). Thsu the resulting path is returned as resolved path 
        /// without processing other rules (although <see cref="DereferenceRule{TIdType}"/> has the lowest possible precedence).
        /// </value>
        public bool EnableRules
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the rule should be applied.
        /// </summary>
        /// <param name="operation">The operation to rule.</param>
        /// <returns><c>true</c> if the operation needs to be dereferenced, <c>false</c> otherwise.</returns>
        public bool Matches(IOperation operation)
        {
            // Every operation that has a path matches. Execute then decides whether the path
            // actually changes.
            return operation is IOperationWithPath;
        }

        /// <summary>
        /// Modifies the operation such as removal of a rule.
        /// </summary>
        /// <param name="operation">The operation to rule.</param>
        /// <param name="dataModel">The <see cref="IDataModel"/> the operation is called on.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="dataModel"/> is null.</exception>
        public void Execute(IOperation operation, IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            var op = (IOperationWithPath)operation;
            var path = op.Path;
            var dereferenced = Dereference(path, dataModel.ReadAccess, new Stack<ElementPath>());

            // The Path setter throws once the operation has run, so it is assigned only when
            // dereferencing changed something.
            if (path != dereferenced)
            {
                op.Path = dereferenced;
            }
        }

        /// <summary>
        /// Resolves references along path recursively. dereferenceStack holds the reference values
        /// currently being resolved and is used to detect cycles.
        /// </summary>
        private ElementPath Dereference(ElementPath path, IReadAccess readAccess, Stack<ElementPath> dereferenceStack)
        {
            ElementPath parent = path;
            // Ids of the trailing path parts that do not exist yet, kept in their original order.
            IList<object> searchIds = new List<object>();

            // for scanning search the next existing parent to resolve indirections and add non existing parts afterwards
            ElementType searchType = readAccess.GetElementType(parent);
            // Climbs to the nearest existing ancestor. Example: for /a/b/c where only /a exists,
            // parent becomes /a and searchIds becomes [b, c], which are appended after the
            // reference is resolved.
            while (searchType == ElementType.Nothing)
            {
                searchIds.Insert(0, parent.Id);
                parent = parent.Parent;
                searchType = readAccess.GetElementType(parent);
            }

            // The non-existing tail as a path of its own, for example b/c, appended to the
            // resolved target.
            ElementPath unresolved = PathFactory.Create(PathFactory.EmptyPath(), searchIds);

            // References are only defined for values (path point to non exiting objects as well)
            if (searchType != ElementType.Value)
            {
                // Only values can hold references, so containers and other element types are
                // returned unchanged.
                return path;
            }

            // Values of any other type are not references and end the recursion.
            if (!(readAccess.GetTypeInfo(parent) is ReferenceType<TIdType>))
            {
                return path;
            }

            // Structures cannot have cyclic references by definition. Thus a
            // the parameter graph cannot have a cyclic reference, only the
            // parameter tree.
            // e. g.
            // *root
            //  |-* a, value, CyclicRef, "../a"
            //  |-* b, structure
            //  | |-* CycleDetectionTest. value, CyclicRef, "../.."
            //  
            // is structured as such:
            //
            // path          | value
            //               | NodeId | Data type         | Value
            // --------------+--------+-------------------+------------------------
            // /a            | 1003   | CyclicRef (401)   | "../a"
            // /b            | 1004   | default CyclicRef | [CyclicRef ("../..")]
            // /b/CycleTest  | 1005   | CyclicRef (401)   | "../.."
            //
            // Resolving /b/CycleTest would resolve the path /b which contains /b/CycleTest
            // resulting in endless loop resolving

            if (dereferenceStack.Contains(parent))
            {
                // The same reference value is already on the stack, so resolving it again would
                // never end.
                throw new ReferenceCycleException("Reference Cycle at: " + parent);
            }

            // Pushed before resolving, so a reference that leads back to this value is caught on
            // the next level.
            dereferenceStack.Push(parent);

            // A value typed as ReferenceType<TIdType> is read as a ReferencePath. Any other value
            // type makes this cast throw InvalidCastException.
            var referencePath = (ReferencePath)readAccess.GetValue(parent);

            try
            {
                // The target gets the missing tail appended and is dereferenced again, because the
                // target may itself be or contain a reference.
                ElementPath resolved = PathFactory.Create(referencePath.Resolve(x => _resolver(x, readAccess)), unresolved);
                return Dereference(resolved, readAccess, dereferenceStack);
            }
            finally
            {
                // Popped in finally so the stack matches the recursion depth again, even when
                // resolving throws.
                dereferenceStack.Pop();
            }
        }
    }
}
