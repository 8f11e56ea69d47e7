using System;

namespace SeldeVan.Annotations
{
    /// <summary>
    /// Collection's access type.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>Collection's access type is not defined.</summary>
        None = 0,

        /// <summary>Collection is only be read from.</summary>
        Read = 1,

        /// <summary> Collection's content  may be modified, but not the collection itself (e.g. items may be removed)</summary>
        ModifyExistingContent = 1 << 1, // 2

        /// <summary>Collection may be modified, including modifications of its content</summary>
        UpdatedContent = ModifyExistingContent | 1 << 2, // 6
    }
}
