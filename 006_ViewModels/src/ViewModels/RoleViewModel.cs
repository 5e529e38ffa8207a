/*
 * Named role; ToString calls Name.ToString(), so an unset Name throws NullReferenceException.
 */
namespace ViewModels.ViewModels
{
    public class RoleViewModel : BaseViewModel
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name.ToString();
        }
    }
}
