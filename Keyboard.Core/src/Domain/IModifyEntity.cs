/*
 * Holds the last-modified time and user id, both nullable so they can stay empty.
 */
using System;

namespace Keyboard.Core.Domain
{
    public interface IModifyEntity
    {
        DateTime? ModifyTime { set; get; }
        long? ModifyUser { get; set; }

    }
}
