/*
 * Subrubric with an IdRubric key and a nested Rubric, set independently; ToString returns Name
 * directly, which is null when unset.
 */
namespace ViewModels.ViewModels
{
    public class SubRubricViewModel : BaseViewModel
    {
        public string Name { get; set; }
        public int IdRubric { get; set; }
        public RubricViewModel Rubric { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
