/*
 * Service contract that loads, saves and deletes TEntity entities by their TKey id.
 */
namespace Keyboard.Core.Domain
{
    public interface IApplicationService<TEntity, TKey> : IApplicationService where TEntity : class, IEntityBase<TKey>
    {
        OperationResult<TEntity> Load(TKey id);
        
        OperationResult Save(TEntity entity);

        bool Delete(TKey id);
    }
}
