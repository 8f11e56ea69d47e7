using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Keyboard.Core.Domain
{
    /// <summary>
    /// 通用仓储接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IRepository<T> where T:class,new()
    {
        /// <summary>
        /// 当前对象
        /// </summary>
        SimpleClient<T> CurrentDb { get; }

        /// <summary>
        /// 查询表
        /// </summary>
        /// <returns></returns>
        List<T> GetList();
        /// <summary>
        /// Returns every row matching the predicate, with no paging.
        /// </summary>
        List<T> GetList(Expression<Func<T, bool>> whereExpression);
        /// <summary>
        /// The paging state, including the total count, is carried in pageModel.
        /// </summary>
        List<T> GetPageList(Expression<Func<T, bool>> whereExpression, PageInfo pageModel);
        List<T> GetPageList(Expression<Func<T, bool>> whereExpression, PageInfo pageModel, Expression<Func<T, object>> orderByExpression, PageOrderBy orderByType = PageOrderBy.Asc);

        /// <summary>
        /// 通过主键查询数据
        /// Id类型  需保持一致
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        T GetById(object id);
        /// <summary>
        /// When orderByExpression is null, which row comes first is not defined.
        /// </summary>
        T GetFirst(Expression<Func<T, bool>> whereExpression, Expression<Func<T, object>> orderByExpression = null);

        /// <summary>
        /// 查询表属性是否存在
        /// </summary>
        /// <param name="whereExpression"></param>
        /// <returns></returns>
        bool Exist(Expression<Func<T, bool>> whereExpression);
        /// <summary>
        /// 根据主键删除数据
        /// Id类型  需保持一致
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        bool Delete(object id);

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool Delete(T data);
        /// <summary>
        /// Removes all rows whose keys appear in ids.
        /// </summary>
        bool Delete(object[] ids);
        bool Delete(Expression<Func<T, bool>> whereExpression);

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        bool Update(T item);
        /// <summary>
        /// Batch update of items.
        /// </summary>
        bool Update(List<T> items);
        bool Insert(T item);
        bool Insert(List<T> items);
    }

    /// <summary>
    /// Sort direction used by GetPageList.
    /// </summary>
    public enum PageOrderBy
    {
        Asc,
        Desc,
    }

}
