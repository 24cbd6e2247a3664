using System;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.UserControlPlugin
{
    /// <summary>
    /// A plugin dialog: a UserControl with a default constructor that reports OK or Cancel.
    /// </summary>
    public interface IDialogControlPlugin
    {
        event EventHandler<EventArgs> OkClicked;

        event EventHandler<EventArgs> CancelClicked;

        void Close();
    }
}
