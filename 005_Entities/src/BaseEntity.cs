/*
 * Abstract base that supplies an overridable integer Id to derived entity classes.
 */
namespace Entities
{
    public abstract class BaseEntity
    {
        public virtual int Id { get; set; }
    }
}
