using System;

namespace SeldeVan.Annotations
{
    /// <summary>
    /// Specify how symbol (class, field, method) is used.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access, Assign and fixed-signature instantiation, giving 1 | 2 | 4 = 7.
        /// InstantiatedNoFixedConstructorSignature is not included.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only entity marked with attribute considered used.</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member.</summary>
        Assign = 1 << 1, // 2

        /// <summary> Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such. </summary>
        InstantiatedWithFixedConstructorSignature = 1 << 2, // 4

        /// <summary> Indicates implicit instantiation of a type. </summary>
        InstantiatedNoFixedConstructorSignature = 1 << 3, // 8
    }
}
