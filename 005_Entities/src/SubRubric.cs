/*
 * Named sub-rubric under one Rubric, held by both object and IdRubric key, listing its
 * professionals and publishes.
 */
using System.Collections.Generic;

namespace Entities
{
    public class SubRubric : BaseEntity
    {
        
        public string Name { get; set; }

        public int IdRubric { get; set; }

        //1: Muchos
        public Rubric Rubric { get; set; }

        //Muchos
        public ICollection<Professional> Professionals { get; set; }

        public ICollection<Publish> publishes { get; set; }

        /// <summary>
        /// Only Professionals is created here; publishes starts null.
        /// </summary>
        public SubRubric() 
        {
            Professionals = new HashSet<Professional>();
        }
    }
}
