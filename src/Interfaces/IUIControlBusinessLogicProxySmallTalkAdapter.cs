using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.UserControlPlugin;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.FrameWork
{
    /// <summary>
    /// The host's business-logic adapter; the host hands it in and it takes the shown plugin.
    /// </summary>
    public interface IUIControlBusinessLogicProxySmallTalkAdapter
    {
        void FrameWorkInternals_ConnectAdapteeToPlugin(IDialogControlPlugin Plugin);
    }
}
