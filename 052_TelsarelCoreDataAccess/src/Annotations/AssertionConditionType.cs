namespace Telsarel.Core.DataAccess.Annotations
{
    /// <summary>
    /// Specifies the condition type for an assertion condition.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the annotated value is tested to be <c>true</c> 
        /// (e.g. <c>IsTrue</c>).
        /// </summary>
        IS_TRUE,

        /// <summary>
        /// Indicates that the annotated value is tested to be <c>false</c> 
        /// (e.g. <c>IsFalse</c>).
        /// </summary>
        IS_FALSE,

        /// <summary>
        /// Indicates that the annotated value is tested to be <c>null</c> reference 
        /// (e.g. <c>IsNull</c>).
        /// </summary>
        IS_NULL,

        /// <summary>
        /// Indicates that the annotated value is tested to be not a <c>null</c> reference 
        /// (e.g. <c>IsNotNull</c>).
        /// </summary>
        IS_NOT_NULL
    }
}
