/*
 * Contract for one entity set: queries return materialized lists, and insert, update and delete
 * only stage changes until something saves.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace QLKhachSanAPI.DataAccess
{
    public interface IGenericRepository<T> where T : class
    {
        Task<List<T>> GetAsync();
        Task<List<T>> GetAsync(Expression<Func<T, bool>> predicate);
        Task<T?> GetSingleAsync(object id);
        Task InsertAsync(T entity);
        void Update(T entity);
        Task DeleteAsync(object id);
    }
}
