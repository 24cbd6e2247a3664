using System.Windows.Forms;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.FrameWork;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk
{
    /// <summary>
    /// The control a Smalltalk host embeds to show one plugin dialog.
    /// </summary>
    public abstract class AbstractSmalltalkDialogContainer : UserControl
    {
        public abstract void AggregatePluginUserControl(string Type_IDialogControl);

        public abstract void ConnectBusinessLogicProxy(IUIControlBusinessLogicProxySmallTalkAdapter BLProxyAdapter);
    }
}
