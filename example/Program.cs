// Stands in for the Smalltalk host program, which can't be had here: it does the host's part
// and no more. It shows a legacy .NET window and the host's dialog window with the real
// container, loads a plugin into it and takes the plugin's OK or Cancel.
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.FrameWork;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.UserControlPlugin;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk;
using Dorsavel.INCA.ExperimentEnvironment.ExpCfg.Shared;

namespace ExEnUI.Example
{
    public class ExamplePlugin : UserControl, IDialogControlPlugin
    {
        public event EventHandler<EventArgs> OkClicked;
        public event EventHandler<EventArgs> CancelClicked;

        public ExamplePlugin()
        {
            MinimumSize = new Size(260, 90);
            Button Ok = new Button { Text = "OK", Location = new Point(10, 50) };
            Button Cancel = new Button { Text = "Cancel", Location = new Point(100, 50) };
            Ok.Click += (sender, e) => OkClicked?.Invoke(this, EventArgs.Empty);
            Cancel.Click += (sender, e) => CancelClicked?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { new TextBox { Location = new Point(10, 15), Width = 240 }, Ok, Cancel });
        }

        public void Close()
        {
            Console.WriteLine("Plugin closed");
        }
    }

    public class ExampleAdapter : IUIControlBusinessLogicProxySmallTalkAdapter
    {
        public void FrameWorkInternals_ConnectAdapteeToPlugin(IDialogControlPlugin Plugin)
        {
            Console.WriteLine("Adapter connected to: " + (Plugin == null ? "null" : Plugin.GetType().FullName));
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string PluginType = args.Length > 0 ? args[0] : typeof(ExamplePlugin).AssemblyQualifiedName;
            Form Legacy = new Form { Text = "Legacy .NET window" };
            Form Dialog = new Form { Text = "Host dialog" };
            SmallTalkDialogContainerMinSizeBasedAdaption Container = new SmallTalkDialogContainerMinSizeBasedAdaption();
            Dialog.Controls.Add(Container);

            // Hiding the container tears the plugin down, so it is aggregated once the window shows.
            Dialog.Shown += (sender, e) =>
            {
                Container.AggregatePluginUserControl(PluginType);
                Container.ConnectBusinessLogicProxy(new ExampleAdapter());
                Dialog.ClientSize = Container.MinimumSize;
                Console.WriteLine("Legacy window enabled: " + Legacy.Enabled);
            };

            // Under Mono, closing a form does not raise VisibleChanged on its child controls: the
            // container is hidden first, as the host hides its control.
            INCAHelper.MessageToINCA += (Function, Argument) =>
            {
                Console.WriteLine(Function + " " + Argument);
                Container.Hide();
                Dialog.Close();
                Console.WriteLine("Legacy window enabled: " + Legacy.Enabled);
            };

            Legacy.Show();
            Application.Run(Dialog);
        }
    }
}
