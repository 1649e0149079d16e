namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Access level for type and member declarations.
    /// <see cref="TelreLix.Domain.Factory.SystemDefinitionCreator.CreateMemberVisibility(string)"/> resolution of this numbers.
    /// </summary>
    public enum MemberVisibility
    {
        /// <summary>
        /// See Default.
        /// </summary>
        Default = 0,
        /// <summary>
        /// The type or type member is accessible only by code in the same assembly.
        /// </summary>
        Assembly = 1,
        /// <summary>
        /// The type or type member is accessible only within its class and by derived classes.
        /// </summary>
        Family = 2,
        /// <summary>
        /// The type or type member is accessible only by derived types in the same assembly.
        /// </summary>
        FamilyAndAssembly = 3,
        /// <summary>
        /// The type or type member is accessible by derived classes anywhere,
        /// as well as by any code in the assembly in which this declaration occurs.
        /// </summary>
        FamilyOrAssembly = 4,
        /// <summary>
        /// The visibility value is missing.
        /// See <see cref="TelreLix.Domain.Factory.SystemDefinitionCreator.CreateMemberVisibility(string)"/>
        /// </summary>
        Other = 5,
        /// <summary>
        /// The type or member cannot be accessed at all.
        /// </summary>
        Private = 6,
        /// <summary>
        /// Access is unrestricted.
        /// </summary>
        Public = 7,
        /// <summary>
        /// Mask
        /// </summary>
        Mask = 0x000f,
        /// <summary>
        /// Each alias shares the value of its target, so Internal == Assembly and Enum.ToString may
        /// print either name for that value. All real values from 0 to 7 fit inside Mask (0x0f).
        /// </summary>
        Internal = Assembly,
        Protected = Family,
        ProtectedAndInternal = FamilyAndAssembly,
        /// <summary>
        /// Unknown is Other, which MapVisibility returns for every CCI visibility it does not list.
        /// </summary>
        Unknown = Other,
    }
}
