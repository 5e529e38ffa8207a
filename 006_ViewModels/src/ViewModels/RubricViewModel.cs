/*
 * Rubric that holds its SubRubrics; the constructor starts that collection as an empty List, so it
 * stays non-null unless reassigned, and ToString returns Name.
 */
using System.Collections.Generic;

namespace ViewModels.ViewModels
{
    public class RubricViewModel : BaseViewModel
    {
        public string Name { get; set; }
        public ICollection<SubRubricViewModel> SubRubrics { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public RubricViewModel()
        {
            SubRubrics = new List<SubRubricViewModel>();
        }
    }
}
