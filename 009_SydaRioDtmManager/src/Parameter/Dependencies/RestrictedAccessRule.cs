/*
 * Enforces an allow-list on parameter writes. For each SetValue operation that has not run yet and
 * whose path is an integer property under a string-keyed parameter, it throws unless an entry
 * added through AddException admits that parameter and property. Entries only accumulate in a
 * private list. AddException must therefore be called before the rule processor executes the
 * operations those entries should admit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    internal class RestrictedAccessRule : IRule
    {
        /// <summary>
        /// Entries that admit writes; any parameter/property pair not matched by one of them is
        /// refused by Execute.
        /// </summary>
        private readonly List<ExceptionInfo> _exceptionInfos = new List<ExceptionInfo>();

        /// <summary>
        /// Calling with no property IDs stores an empty array, which Execute reads as admitting
        /// every property of the parameter. For example, AddException(p, 3, 5) admits writes to p/3
        /// and p/5 but not to p/4.
        /// </summary>
        public void AddException(ElementPath parameterPath, params int[] propertyIDs)
        {
            var exceptionInfo = new ExceptionInfo(parameterPath, propertyIDs);

            _exceptionInfos.Add(exceptionInfo);
        }

        private class ExceptionInfo
        {
            public ExceptionInfo(ElementPath parameterPath, int[] propertyIds)
            {
                ParameterPath = parameterPath;
                PropertyIds = propertyIds;
            }

            public ElementPath ParameterPath { get; private set; }

            public int[] PropertyIds { get; private set; }
        }


        #region IRule Members

        public int Precedence
        {
            get { return 0; }
        }

        public bool EnableRules
        {
            get { return true; }
        }

        /// <summary>
        /// Selects only SetValue operations whose IsRun flag is still false.
        /// </summary>
        public bool Matches(IOperation operation)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            if (operation.OperationType == OperationType.SetValue && !operation.IsRun)
            {
                return true;
            }

            return false;
        }

        public void Execute(IOperation operation, IDataModel dataModel)
        {
            if (operation == null) throw new ArgumentNullException("operation");
            if (dataModel == null) throw new ArgumentNullException("dataModel");

            if (operation.OperationType == OperationType.SetValue)
            {
                {
                    // Every SetValue operation is taken to carry a path; an operation of another
                    // type makes this cast throw InvalidCastException.
                    var operationWithPath = (IOperationWithPath)operation;
                    // Paths of any other shape, such as a bare parameter path, pass through with
                    // no check at all.
                    if (operationWithPath.Path.Id is int && operationWithPath.Path.Parent.Id is string)
                    {                        
                        var parameterPath = operationWithPath.Path.Parent; 
                        var propertyId = (int)operationWithPath.Path.Id;
                        var isWriteAllowed = false;

                        // Parent paths are compared with ==, and a null or empty PropertyIds array
                        // matches every property of that parameter.
                        if (_exceptionInfos
                            .Where(info => info.ParameterPath == parameterPath)
                            .Any(
                                info =>
                                    info.PropertyIds == null || info.PropertyIds.Length == 0 ||
                                    info.PropertyIds.Any(id => id == propertyId)))
                        {
                            isWriteAllowed = true;
                        }

                        if (!isWriteAllowed)
                        {
                            throw new InvalidWriteOperationException();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
