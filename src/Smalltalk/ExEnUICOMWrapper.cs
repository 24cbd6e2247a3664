using System.Windows.Forms;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Smalltalk
{
    /// <summary>
    /// Blocks the legacy .NET windows while a framework dialog is shown. A form that holds a
    /// dialog container is the framework's own window and stays usable.
    /// </summary>
    public static class ExEnUICOMWrapper
    {
        public static void ActiveXFrameworkDialogOpened_DisableAllLegacyNETFormChildWindows()
        {
            SetLegacyNETFormsEnabled(false);
        }

        public static void ActiveXFrameworkDialogClosed_EnableAllLegacyNETFormChildWindows()
        {
            SetLegacyNETFormsEnabled(true);
        }

        private static void SetLegacyNETFormsEnabled(bool Enabled)
        {
            foreach (Form OpenForm in Application.OpenForms)
            {
                if (HoldsDialogContainer(OpenForm) == false)
                {
                    OpenForm.Enabled = Enabled;
                }
            }
        }

        private static bool HoldsDialogContainer(Control Parent)
        {
            foreach (Control Child in Parent.Controls)
            {
                if (Child is AbstractSmalltalkDialogContainer || HoldsDialogContainer(Child))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
