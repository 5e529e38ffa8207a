/*
 * Names the ILogic contract for SuscriptionViewModel without adding any members.
 */
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface ISuscriptionLogic : ILogic<SuscriptionViewModel>
    {
    }
}
