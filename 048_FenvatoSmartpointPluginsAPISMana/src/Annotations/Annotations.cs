using System;

namespace Fenvato.Smartpoint.Plugins.APISManager.Annotations
{
    /// <summary>
    /// Numbered explicitly, so the numbers stay fixed if members are reordered.
    /// </summary>
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    /// <summary>
    /// The values are bit flags meant to be combined. UpdatedContent is 6, which includes
    /// ModifyExistingContent (2) plus the add-elements bit (4).
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        ///     Method does not use or modify content of the collection.
        /// </summary>
        None = 0,

        /// <summary>
        ///     Method only reads content of the collection but does not modify it.
        /// </summary>
        Read = 1,

        /// <summary>
        ///     Method can change content of the collection but does not add new elements.
        /// </summary>
        ModifyExistingContent = 2,

        /// <summary>
        ///     Method can add new elements to the collection.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    /// <summary>
    /// Default is Access | Assign | InstantiatedWithFixedConstructorSignature, which is 1 | 2 | 4 =
    /// 7. It does not include InstantiatedNoFixedConstructorSignature (8).
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// A member can refer to members declared after it, because enum constants are resolved by
        /// name and not by position.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        ///     Only entity marked with attribute considered used.
        /// </summary>
        Access = 1,

        /// <summary>
        ///     Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,

        /// <summary>
        ///     Indicates implicit instantiation of a type with fixed constructor signature.
        ///     That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// WithMembers is 3, which is Itself (1) plus Members (2).
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default and Itself share the value 1, so they compare equal and ToString may print
        /// either name.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>
        ///     Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        ///     Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}
