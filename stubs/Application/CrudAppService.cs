// Stand-in for ABP's application service bases (Volo.Abp.Application.Services): the CRUD service works on an
// EF Core DbContext and maps through the object mapper; a derived service narrows the list by overriding
// CreateFilteredQuery and orders it by overriding ApplySorting.
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Entities;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application.Services;

/// <summary>Marks a service that the auto API serves under /api/app.</summary>
public interface IApplicationService
{
}

public interface ICrudAppService<TEntityDto, in TKey, in TGetListInput, in TCreateUpdateInput> : IApplicationService
{
    Task<TEntityDto> GetAsync(TKey id);

    Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input);

    Task<TEntityDto> CreateAsync(TCreateUpdateInput input);

    Task<TEntityDto> UpdateAsync(TKey id, TCreateUpdateInput input);

    Task DeleteAsync(TKey id);
}

public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateUpdateInput>
    : ICrudAppService<TEntityDto, TKey, TGetListInput, TCreateUpdateInput>
    where TEntity : Entity<TKey>
    where TGetListInput : PagedAndSortedResultRequestDto
{
    protected DbContext DbContext { get; }
    protected IObjectMapper ObjectMapper { get; }
    protected DbSet<TEntity> Repository => DbContext.Set<TEntity>();

    protected CrudAppService(DbContext dbContext, IObjectMapper objectMapper)
    {
        DbContext = dbContext;
        ObjectMapper = objectMapper;
    }

    public virtual async Task<TEntityDto> GetAsync(TKey id) =>
        ObjectMapper.Map<TEntity, TEntityDto>(await GetEntityByIdAsync(id));

    public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
    {
        var query = CreateFilteredQuery(input);
        var totalCount = await query.LongCountAsync();
        var entities = await ApplySorting(query, input).Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        return new PagedResultDto<TEntityDto>(totalCount, entities.Select(ObjectMapper.Map<TEntity, TEntityDto>).ToList());
    }

    public virtual async Task<TEntityDto> CreateAsync(TCreateUpdateInput input)
    {
        var entity = ObjectMapper.Map<TCreateUpdateInput, TEntity>(input);
        Repository.Add(entity);
        await DbContext.SaveChangesAsync();
        return ObjectMapper.Map<TEntity, TEntityDto>(entity);
    }

    public virtual async Task<TEntityDto> UpdateAsync(TKey id, TCreateUpdateInput input)
    {
        var entity = await GetEntityByIdAsync(id);
        ObjectMapper.Map(input, entity);
        await DbContext.SaveChangesAsync();
        return ObjectMapper.Map<TEntity, TEntityDto>(entity);
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        // A missing id throws EntityNotFoundException here, whereas ABP's delete by id finds
        // nothing and returns without error.
        Repository.Remove(await GetEntityByIdAsync(id));
        await DbContext.SaveChangesAsync();
    }

    protected virtual IQueryable<TEntity> CreateFilteredQuery(TGetListInput input) => Repository;

    /// <summary>
    /// Input.Sorting is ignored here and the query is always ordered by Id, whereas ABP's CRUD
    /// service orders by the Sorting text when one is given and uses its default order only
    /// otherwise.
    /// </summary>
    protected virtual IQueryable<TEntity> ApplySorting(IQueryable<TEntity> query, TGetListInput input) =>
        query.OrderBy(e => e.Id);

    protected virtual async Task<TEntity> GetEntityByIdAsync(TKey id) =>
        await Repository.FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);
}

public class EntityNotFoundException : System.Exception
{
    public EntityNotFoundException(System.Type entityType, object id)
        : base($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}")
    {
    }
}
