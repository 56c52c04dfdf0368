/*
 * Generic EF Core repository over a single DbSet. Reads run the query immediately and return
 * lists. Writes only change the context's tracked state and reach the database when the shared
 * context is saved.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace QLKhachSanAPI.DataAccess
{
    // Stages work on one DbSet; IUnitOfWork.SaveEntitiesAsync writes it.
    public class GenericRepository<T> : IGenericRepository<T> where T : class
    {
        private readonly DbSet<T> _dbSet;

        public GenericRepository(DbSet<T> dbSet)
        {
            _dbSet = dbSet;
        }

        public async Task<List<T>> GetAsync()
        {
            return await _dbSet.ToListAsync();
        }

        public async Task<List<T>> GetAsync(Expression<Func<T, bool>> predicate)
        {
            return await _dbSet.Where(predicate).ToListAsync();
        }

        public async Task<T?> GetSingleAsync(object id)
        {
            // FindAsync checks entities the context already tracks before querying by primary key,
            // and returns null when nothing matches.
            return await _dbSet.FindAsync(id);
        }

        public async Task InsertAsync(T entity)
        {
            await _dbSet.AddAsync(entity);
        }

        public void Update(T entity)
        {
            // Update marks every property as Modified, so the save writes all columns. EF throws
            // if a different instance with the same key is already tracked.
            _dbSet.Update(entity);
        }

        public async Task DeleteAsync(object id)
        {
            // An id with no row is ignored silently, so deleting a missing entity is not an error.
            var entity = await _dbSet.FindAsync(id);
            if (entity != null)
            {
                _dbSet.Remove(entity);
            }
        }
    }
}
