using System;

using SydaRio.DtmManager.Parameter.Model.Parameters;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Adds additional information to the set of IFdtParameterChangeInfo and provides dispose logic to automatically deregister from change.
    /// </summary>
    public sealed class ChangeInfoWrapper : IDisposable
    {
        #region members
        /// <summary>
        /// The info interface for parameter changes.
        /// </summary>
        private readonly ChangeInfo _changeInfo;
        #endregion

        #region construction
        /// <summary>
        /// Constructor, pushes paramId to stack. This leads to flagging the paramId as changed.
        /// </summary>
        public ChangeInfoWrapper(ChangeInfo changeInfo, PropertyChangedInfo propertyChangedInfo)
        {
            if (changeInfo == null)
            {
                throw new ArgumentNullException(nameof(changeInfo));
            }
            if (propertyChangedInfo == null)
            {
                throw new ArgumentNullException(nameof(propertyChangedInfo));
            }

            this._changeInfo = changeInfo;

            // The Id is pushed while this wrapper lives; each instance must be disposed exactly
            // once to keep the stack balanced.
            this._changeInfo.ChangeStack.Push(propertyChangedInfo.Parameter.Id);
        }
        #endregion

        #region properties
        /// <summary>
        /// Provides access to the DTM given parameter change state.
        /// </summary>
        public IChangeInfo ChangeInfo
        {
            get { return this._changeInfo; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Dispose implementation, triggers a pop of paramId to stack, this reverts the changed flag on all containers in Communication.GetChangedParameters.
        /// </summary>
        public void Dispose()
        {
            // Pops whatever is on top, not this wrapper's Id, so wrappers must be disposed in
            // reverse order of creation.
            this._changeInfo.ChangeStack.Pop();
        }
        #endregion
    }
}
