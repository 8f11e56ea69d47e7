namespace SeldeVan.Annotations
{
    /// <summary>
    /// Specifies condition type
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Specifies that method performs an assertion invocation when parameter value is <c>true</c>
        /// </summary>
        IS_TRUE,
        /// <summary>
        /// Specifies that method performs an assertion invocation when parameter value is <c>false</c>
        /// </summary>
        IS_FALSE,
        /// <summary>
        /// Specifies that method performs an assertion invocation when parameter value is <c>null</c>
        /// </summary>
        IS_NULL,
        /// <summary>
        /// Specifies that method performs an assertion invocation when parameter value is not <c>null</c>
        /// </summary>
        IS_NOT_NULL,
    }
}
