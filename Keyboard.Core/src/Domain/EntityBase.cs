using SqlSugar;
using System;
namespace Keyboard.Core.Domain
{
    /// <summary>
    /// 基类
    /// </summary>
    public class EntityBase : EntityBase<Guid>
    {
        
    }
    /// <summary>
    /// Base for tables, with an Id primary key that cannot be null and audit columns; the modify
    /// columns stay null until the first edit.
    /// </summary>
    public class EntityBase<TKey> : IEntityBase<TKey>, ICreateEntity, IModifyEntity
    {
        ///<summary>
        /// 主键
        /// </summary>
        [SugarColumn(IsNullable = false, IsPrimaryKey = true)]

        public virtual TKey Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public long CreateUser { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public long? ModifyUser { get; set; }
    }

    public class PageInfo
    {
        /// <summary>
        /// 当前页
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount { get; set; }
    }
}
