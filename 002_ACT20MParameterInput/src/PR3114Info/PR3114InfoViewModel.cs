/*
 * Holds one string attribute for a view and stores changes through the base class's SetProperty,
 * keyed by a constant whose value equals the XML attribute name used by the matching entity.
 */
namespace ACT20MParameterInput.PR3114Info
{
    #region Using Directives

    using SydaRio.DtmManager.DtmUi.ViewModel;

    #endregion

    public class PR3114InfoViewModel : MyApplicationViewViewModel
    {
        #region Fields

        private string _someAttribute;

        #endregion

        #region Properties

        public string SomeAttribute
        {
            get
            {
                return this._someAttribute;
            }

            set
            {
                this.SetProperty(ref this._someAttribute, value, PropertyNames.SomeAttribute);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Keeps property keys as constants, so SetProperty always receives the same key string for
        /// this property.
        /// </summary>
        public static class PropertyNames
        {
            #region Constants

            public const string SomeAttribute = "someAttribute";

            #endregion
        }

        #endregion
    }
}
