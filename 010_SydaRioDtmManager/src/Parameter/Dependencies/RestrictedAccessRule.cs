using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    /// <summary>
    /// Rule processing to restrict operations. Changes on properties are not permitted,
    /// except for the parameters and properties added to this rule as exceptions.
    /// </summary>
    internal class RestrictedAccessRule : IRule
    {
        /// <summary>
        /// Adds an exception for a parameter path, permitting write access to the given properties
        /// (or to all properties if none are given).
        /// </summary>
        public void AddException(ElementPath parameterPath, params int[] propertyIDs)
        {
            // An empty propertyIDs array (the call without ids) is stored as is and later permits
            // every property of the path.
            ExceptionInfo exceptionInfo = new ExceptionInfo(parameterPath, propertyIDs);
            _exceptionInfos.Add(exceptionInfo);
        }
        /// <summary>
        /// Precedence the rule will have (always 0).
        /// </summary>
        public int Precedence
        {
            get
            {
                // Precedence 0 puts this rule ahead of rules with higher precedence values.
                return 0;
            }
        }

        /// <summary>
        /// Determines if a rule is enabled (and thus can react to incoming operations) or not.
        /// </summary>
        public bool EnableRules
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Evaluate if the rule has to trigger a repercussion.
        /// </summary>
        /// <param name="operation">Given operation to test for.</param>
        /// <returns>True if the rule reacts or matches for the given operation,
        /// false if otherwise.</returns>
        public bool Matches(IOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            // This rule matches before the write runs (IsRun false), so throwing in Execute can
            // stop the write before the value changes.
            if (operation.OperationType == OperationType.SetValue && !operation.IsRun)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Execute the operation, involve repercussions.
        /// </summary>
        /// <param name="operation">Operation to be executed.</param>
        /// <param name="dataModel">Given data model
        /// to look for any references to.</param>
        /// <exception cref="ArgumentNullException">Null was passed as a parameter.</exception>
        /// <exception cref="InvalidWriteOperationException">The operation tried to access a read-only property.</exception>
        public void Execute(IOperation operation, IDataModel dataModel)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            if (operation.OperationType == OperationType.SetValue)
            {
                IOperationWithPath setValueOperation = (IOperationWithPath)operation;
                // This check tests for an int id, while the other rules cast the property id to
                // ushort; a path whose id is not an int skips the check and is not restricted.
                if (setValueOperation.Path.Id is int && setValueOperation.Path.Parent.Id is string)
                {
                    ElementPath parameterPath = setValueOperation.Path.Parent;
                    int propertyId = (int) setValueOperation.Path.Id;
                    bool exceptionFound = false;
                    // Exceptions for the same path are ORed: any matching entry with no ids, or
                    // one listing the property, allows the write.
                    if (_exceptionInfos.Where(info => info.ParameterPath == parameterPath).Any(info => info.PropertyIds  == null || info.PropertyIds.Length == 0 || info.PropertyIds.Any(id => id == propertyId)))
                    {
                        exceptionFound = true;
                    }
                    if (!exceptionFound)
                    {
                        // With no exceptions added, every matching property write throws.
                        throw new InvalidWriteOperationException();
                    }
                }                
            }
        }

        /// <summary>
        /// Holds the exceptions regarding parameter paths and property ID which are restricted to
        /// access. However, the exceptions that were added to the rule are permitted
        /// for access.
        /// </summary>
        private readonly List<ExceptionInfo> _exceptionInfos = new List<ExceptionInfo>();

        /// <summary>
        /// Pairs a parameter path with the property ids allowed to be written on it; null or empty
        /// ids allow all properties.
        /// </summary>
        private class ExceptionInfo
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ExceptionInfo"/> class.
            /// </summary>
            /// <param name="parameterPath">The parameter path.</param>
            /// <param name="propertyIds">The property ids.</param>
            public ExceptionInfo(ElementPath parameterPath, int[] propertyIds)
            {
                ParameterPath = parameterPath;
                PropertyIds = propertyIds;
            }

            /// <summary>
            /// Gets the parameter path.
            /// </summary>
            /// <value>The parameter path.</value>
            public ElementPath ParameterPath
            {
                get; 
                private set;
            }
            /// <summary>
            /// Gets the property ids.
            /// </summary>
            /// <value>The property ids.</value>
            public int[] PropertyIds
            {
                get;
                private set;
            }
        }
    }
}
