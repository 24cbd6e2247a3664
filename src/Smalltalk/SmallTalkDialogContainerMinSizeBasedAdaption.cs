/*
 * Hosts a plugin user control, created by reflection from a type name, inside a WinForms container
 * and passes the plugin's OK and Cancel clicks on to the host application.
 * AggregatePluginUserControl has to run first: it checks and builds the type, sizes the container
 * from the plugin, wires its events and docks it. ConnectBusinessLogicProxy then gives that same
 * instance to the adapter. Visibility changes drive the rest: hiding unwires, closes and disposes
 * the plugin and re-enables the host's other windows, while showing disables them. The plugin
 * field is the state shared by these steps, and each step logs and swallows its own exceptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Smalltalk;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.FrameWork;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.UserControlPlugin;
using Dorsavel.Base.Shared;
using Dorsavel.INCA.ExperimentEnvironment.ExpCfg.Shared;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk
{
    public class SmallTalkDialogContainerMinSizeBasedAdaption : AbstractSmalltalkDialogContainer
    {

        /// <summary>
        /// Null until AggregatePluginUserControl builds the plugin, and null again once the
        /// container is hidden and the plugin disposed.
        /// </summary>
        private UserControl myPluginInstance = null;

        public SmallTalkDialogContainerMinSizeBasedAdaption()
        {
            // The container itself is left out of the tab order, so focus moves among the plugin's
            // controls.
            TabStop = false;
        }

        //IMPORTANT HANDLING!
        //DO NOT: ((IContainerControl)this).ActiveControl = this;
        //In any cases the TabStop in child controls will be set to false if this method is called!!
        //See MainForm in INCA for Workaround description.
        protected override bool ProcessTabKey(bool forward)
        {
            // Navigation starts from the first child and wraps around inside this container,
            // including nested controls, and the key is always reported as not handled.
            if (Controls.Count > 0)
            {
                SelectNextControl(Controls[0], forward, true, true, true);
            }

            return false;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // This runs before the base call, so the plugin is already closed and disposed, or the
            // other windows disabled, by the time VisibleChanged subscribers are notified.
            OnContainerClosedShown();
            base.OnVisibleChanged(e);
        }

        private void SelfAdaptToChild_MinSizeBased_ForSmallTalkLegacy(System.Windows.Forms.UserControl Plugin)
        {
            // The container takes the plugin's limits and starts at the plugin's minimum size; for
            // example, a plugin with a 300x200 minimum makes the container 300x200.
            this.MinimumSize = Plugin.MinimumSize;
            this.MaximumSize = Plugin.MaximumSize;
            this.Size = Plugin.MinimumSize;
        }

        public override void AggregatePluginUserControl(string Type_IDialogControl)
        {
            Logger.LogInfo("ActiveX Framework Container - Start Aggregating UserControl: " + Type_IDialogControl);
            // Each check below throws into the catch, which only logs, so the method returns
            // normally whether or not the plugin was added.
            try
            {
                //Load Plugin
                Type Type_Of_IDialogControlPlugin = ReflectionLoadUtils.LoadByAssemblyQualifiedNameOrFullName("Dorsavel.INCA.ExperimentEnvironment.ExEnUI", Type_IDialogControl);
                if (Type_Of_IDialogControlPlugin == null)
                {
                    throw new Exception("Plugin not Found: " + Type_IDialogControl);
                }

                //UserControl
                if (Type_Of_IDialogControlPlugin.IsSubclassOf(typeof(UserControl)) == false)
                {
                    throw new Exception("Plugin Dialog must be a subclass of System.Windows.Forms.UserControl");
                }

                //IDialogControlPlugin
                if (Type_Of_IDialogControlPlugin.GetInterface(typeof(IDialogControlPlugin).FullName) == null)
                {
                    throw new Exception("Plugin Dialog must be a subclass of IDialogControlPlugin");
                }

                //Default Constructor
                ConstructorInfo Type_Of_IDialogControlPlugin_DefaultConstructor = Type_Of_IDialogControlPlugin.GetConstructor(Type.EmptyTypes);
                // GetConstructor with Type.EmptyTypes finds only a public parameterless
                // constructor.
                if (Type_Of_IDialogControlPlugin_DefaultConstructor == null)
                {
                    throw new Exception("Plugin Dialog must implement a default constructor");
                }

                //Create and Add Instance
                myPluginInstance = (UserControl)Type_Of_IDialogControlPlugin_DefaultConstructor.Invoke(new object[0]);

                //Assert Min / Max Size restrictions of child to container
                SelfAdaptToChild_MinSizeBased_ForSmallTalkLegacy(myPluginInstance);

                // The interface was checked above, so the cast yields the plugin; these handlers
                // are removed again before Close when the container is hidden.
                WirePluginEvents(myPluginInstance as IDialogControlPlugin);

                //Fill Parent
                myPluginInstance.Dock = DockStyle.Fill;
                // Docking is set before the plugin is added, and the container also fills its own
                // parent, so the plugin follows the host's size within the limits copied above.
                this.Dock = DockStyle.Fill;

                // When it is the only child, the plugin becomes Controls[0], which ProcessTabKey
                // uses as its starting point.
                Controls.Add(myPluginInstance);
            }
            catch (Exception e)
            {
                Logger.LogError("ActiveX Framework Container - Exception on Aggregating UserControl: " + Type_IDialogControl);
                Logger.LogException(e);
            }
            Logger.LogInfo("ActiveX Framework Container - Finish Aggregating UserControl: " + Type_IDialogControl);
        }

        public override void ConnectBusinessLogicProxy(IUIControlBusinessLogicProxySmallTalkAdapter BLProxyAdapter)
        {
            Logger.LogInfo("ActiveX Framework Container - Start Connect BL");
            try
            {
                // The field is null if aggregation failed or the container was hidden, and the
                // adapter then receives null; this call therefore has to come after
                // AggregatePluginUserControl.
                BLProxyAdapter.FrameWorkInternals_ConnectAdapteeToPlugin(myPluginInstance as IDialogControlPlugin);
            }
            catch (Exception e)
            {
                Logger.LogError("ActiveX Framework Container - Exception on Connect BL");
                Logger.LogException(e);
            }
            Logger.LogInfo("ActiveX Framework Container - Finish Connect BL");
        }

        private void OnContainerClosedShown()
        {
            Logger.LogInfo("ActiveX Framework Container - Start react visible changed - Visibility: " + Visible.ToString());

            try
            {
                // Hiding tears everything down, so a container shown again after being hidden has
                // no plugin until AggregatePluginUserControl runs again.
                if (Visible == false)
                {
                    IDialogControlPlugin PluginAsIDialog = myPluginInstance as IDialogControlPlugin;

                    if (PluginAsIDialog != null)
                    {
                        // Handlers are removed before Close, so an OK or Cancel raised while the
                        // plugin closes no longer reaches the host.
                        UnWirePluginEvents(PluginAsIDialog);

                        PluginAsIDialog.Close();
                    }
                    else
                    {
                        Logger.LogInfo("ActiveX Framework Container - UserControl is not IDialogControlPlugin !");
                    }
                    Logger.LogInfo("ActiveX Framework Container - Closed VSD UserControl");

                    // Clears the child controls and disposes the plugin, leaving the field null.
                    UnAggregatePluginUserControl();

                    // Hiding re-enables the host's other windows and showing disables them, so
                    // each show is expected to be paired with a later hide.
                    ExEnUICOMWrapper.ActiveXFrameworkDialogClosed_EnableAllLegacyNETFormChildWindows();
                }
                else
                {
                    ExEnUICOMWrapper.ActiveXFrameworkDialogOpened_DisableAllLegacyNETFormChildWindows();
                }
            }
            catch (Exception e)
            {
                Logger.LogError("ActiveX Framework Container - Exception on react visible changed");
                Logger.LogException(e);
            }
            Logger.LogInfo("ActiveX Framework Container - Finish Success react visible changed");
        }

        private void UnAggregatePluginUserControl()
        {
            // Clearing removes the plugin from the container before it is disposed.
            Controls.Clear();

            if (myPluginInstance != null)
            {
                myPluginInstance.Dispose();
                myPluginInstance = null;
            }
        }

        private void WirePluginEvents(IDialogControlPlugin plugin)
        {
            // A null plugin is ignored, which matches the as-casts at the call sites.
            if (plugin != null)
            {
                plugin.OkClicked += Plugin_OnReportUserAction_OK;
                plugin.CancelClicked += Plugin_OnReportUserAction_CANCEL;
            }
        }

        private void UnWirePluginEvents(IDialogControlPlugin plugin)
        {
            if (plugin != null)
            {
                plugin.OkClicked -= Plugin_OnReportUserAction_OK;
                plugin.CancelClicked -= Plugin_OnReportUserAction_CANCEL;
            }
        }

        private void Plugin_OnReportUserAction_OK(object sender, System.EventArgs e)
        {
            Logger.LogInfo("ActiveX Framework Container - Start Plugin_OnReportUserAction_OK");
            try
            {
                // OK sends the text "True" with the end-dialog message, so the host can tell it
                // apart from Cancel.
                INCAHelper.SendMessageToINCA(Boolean.TrueString, INCAHelperFunctions.ON_ENDSMALLTALKDIALOG);
            }
            catch (Exception ex)
            {
                Logger.LogError("ActiveX Framework Container - Exception on Plugin_OnReportUserAction_OK");
                Logger.LogException(ex);
            }
            Logger.LogInfo("ActiveX Framework Container - Finish Success Plugin_OnReportUserAction_OK");
        }

        private void Plugin_OnReportUserAction_CANCEL(object sender, System.EventArgs e)
        {
            Logger.LogInfo("ActiveX Framework Container - Start Plugin_OnReportUserAction_CANCEL");
            try
            {
                // Cancel sends "False" with the same end-dialog message.
                INCAHelper.SendMessageToINCA(Boolean.FalseString, INCAHelperFunctions.ON_ENDSMALLTALKDIALOG);
            }
            catch (Exception ex)
            {
                Logger.LogError("ActiveX Framework Container - Exception on Plugin_OnReportUserAction_CANCEL");
                Logger.LogException(ex);
            }
            Logger.LogInfo("ActiveX Framework Container - Finish Success Plugin_OnReportUserAction_CANCEL");
        }

    }
}
