/*
 * Adds nothing to BaseViewModel, so it carries only the inherited Id.
 */
namespace ViewModels.ViewModels
{
    public class CommentViewModel : BaseViewModel
    {
    }
}
