/*
 * Named rubric owning its SubRubrics; that set is created empty, so sub-rubrics can be added
 * directly.
 */
using System.Collections.Generic;

namespace Entities
{
    public class Rubric : BaseEntity
    {
        //1 : Muchos
        public string Name { get; set; }

            
        //Muchos

        public ICollection<SubRubric> SubRubrics { get; set; }

        public Rubric() 
        {
            SubRubrics = new HashSet<SubRubric>();
        }
    }
}
