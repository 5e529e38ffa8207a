using System.Collections.Generic;
using ViewModels;

namespace Logic.Interfaces
{
    /// <summary>
    /// The contract every logic class implements. Each call manages its own unit of work, and ids
    /// are integers.
    /// </summary>
    public interface ILogic<TViewModel>
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Add a delegate entity
        /// </summary>
        /// <param name="viewModel"></param>
        TViewModel Add(TViewModel viewModel);

        /// <summary>
        /// Delete a delegate entity
        /// </summary>
        /// <param name="id"></param>
        bool Delete(int id);

        /// <summary>
        /// Get a collection of the entity type
        /// </summary>
        /// <returns></returns>
        IEnumerable<TViewModel> Get();

        /// <summary>
        /// Get by id the entity
        /// </summary>
        /// <returns></returns>
        TViewModel GetById(int id);

        /// <summary>
        /// Save changes
        /// </summary>
        void SaveChanges();

        /// <summary>
        /// Update a delegate entity
        /// </summary>
        /// <param name="viewModel"></param>
        TViewModel Update(TViewModel viewModel);
    }
}
