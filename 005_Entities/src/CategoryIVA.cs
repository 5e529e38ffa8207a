/*
 * Named category whose Professionals set starts empty, so members can be added without first
 * creating the collection.
 */
using System.Collections.Generic;

namespace Entities
{
    public class CategoryIVA : BaseEntity
    {
        public string Name { get; set; }

        // A category has many professionals

        public CategoryIVA()
        {
            Professionals = new HashSet<Professional>();
        }

        public ICollection<Professional> Professionals { get; set; }
    }
}
