/*
 * Named CategoryIVA entry whose ToString returns Name as is, which gives null when Name is unset.
 */
namespace ViewModels.ViewModels
{
    public class CategoryIVAViewModel : BaseViewModel
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
