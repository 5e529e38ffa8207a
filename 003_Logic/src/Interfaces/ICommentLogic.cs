using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    /// <summary>
    /// Adds nothing to ILogic; comments use the base contract only.
    /// </summary>
    public interface ICommentLogic : ILogic<CommentViewModel>
    {
    }
}
