/*
 * Exposes a SqlSugar client with calls to begin, commit and roll back transactions.
 */
using SqlSugar;

namespace Keyboard.Core.Domain
{
    public interface IDataBase
    {
        SqlSugarClient Db { get; }
        void BeginTran();
        void CommitTran();
        void RollbackTran();
    }
}
