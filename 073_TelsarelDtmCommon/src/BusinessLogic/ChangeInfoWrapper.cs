namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System;

    using SydaRio.DtmManager.Parameter.Model.Parameters;

    /// <summary>
    /// The change info wrapper, used to ensure that the change info push-stack gets
    ///  popped for sure.
    /// </summary>
    public sealed class ChangeInfoWrapper : IDisposable
    {
        /// <summary>
        /// Each instance pushes one parameter id on construction and pops one on Dispose, so it
        /// must be disposed exactly once. Nested wrappers must be disposed in reverse order of
        /// creation, which a using block gives.
        /// </summary>
        private readonly ChangeInfo _changeInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeInfoWrapper"/> class.
        /// </summary>
        /// <param name="changeInfo">
        /// The changeInfo.
        /// </param>
        /// <param name="propertyChangedInfo">
        /// The propertyChangedInfo.
        /// </param>
        public ChangeInfoWrapper(ChangeInfo changeInfo, PropertyChangedInfo propertyChangedInfo)
        {
            if (changeInfo == null)
            {
                throw new ArgumentNullException("changeInfo");
            }

            if (propertyChangedInfo == null)
            {
                throw new ArgumentNullException("propertyChangedInfo");
            }

            _changeInfo = changeInfo;

            // The push happens only after both arguments pass the null checks, so a failed
            // construction leaves the stack unchanged.
            _changeInfo.ChangeStack.Push(propertyChangedInfo.Parameter.Id);
        }

        /// <summary>
        /// Gets the change info object.
        /// </summary>
        public IChangeInfo ChangeInfo
        {
            get { return _changeInfo; }
        }

        /// <summary>
        /// Pop the previously pushed items.
        /// </summary>
        public void Dispose()
        {
            _changeInfo.ChangeStack.Pop();
        }
    }
}
