/*
 * Base class that gives each derived view model an integer Id, which can be copied from an entity.
 */
namespace ViewModels
{
    public class BaseViewModel
    {
     
        public int Id { get; set; }
        protected BaseViewModel()
        {}
        /// <summary>
        /// Reads entity.Id directly, so a null entity throws NullReferenceException.
        /// </summary>
        protected BaseViewModel(Entities.BaseEntity entity)
        {
            Id = entity.Id;
        }
    }
}
