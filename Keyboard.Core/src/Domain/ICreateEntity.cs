/*
 * Records when an entity was created and the id of the user who created it.
 */
using System;

namespace Keyboard.Core.Domain
{
    public interface ICreateEntity
    {
        DateTime CreateTime { set; get; }
        long CreateUser { get; set; }

    }
}
