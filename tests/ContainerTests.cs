/*
 * Tests the dialog container as a host would drive it. TestPlugin, TestAdapter and the bad plugin
 * types play the caller's part, and each test aggregates a plugin by name, then checks the
 * container's children, sizes, log lines, host messages, form enabling and focus. Aggregate and
 * Show are the shared helpers. Tests that touch process-wide state, such as INCAHelper's static
 * event or Console.Error, undo their change in a finally block or right after use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.FrameWork;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Interfaces.UserControlPlugin;
using Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework.Smalltalk;
using Dorsavel.INCA.ExperimentEnvironment.ExpCfg.Shared;

// Windows Forms controls share one UI state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExEnUI.Tests
{
    // The caller's part: a plugin and an adapter as the host's side writes them.
    public class TestPlugin : UserControl, IDialogControlPlugin
    {
        public event EventHandler<EventArgs> OkClicked;
        public event EventHandler<EventArgs> CancelClicked;
        /// <summary>
        /// Set only by Close, so a test can see that the container closed the plugin and not just
        /// disposed it.
        /// </summary>
        public bool Closed;

        public TestPlugin()
        {
            // Minimum and maximum differ so the size test can tell them apart: the container must
            // copy both and start at 200 by 100.
            MinimumSize = new Size(200, 100);
            MaximumSize = new Size(400, 300);
            Controls.Add(new TextBox());
        }

        public void Close() { Closed = true; }
        public void ClickOk() { OkClicked?.Invoke(this, EventArgs.Empty); }
        public void ClickCancel() { CancelClicked?.Invoke(this, EventArgs.Empty); }
    }

    public class NoDefaultConstructorPlugin : TestPlugin
    {
        /// <summary>
        /// The only constructor takes an argument, so creating this type through a default
        /// constructor must fail.
        /// </summary>
        public NoDefaultConstructorPlugin(int Unused) { }
    }

    /// <summary>
    /// Loads and is a UserControl but lacks IDialogControlPlugin.
    /// </summary>
    public class NotAPlugin : UserControl { }

    public class TestAdapter : IUIControlBusinessLogicProxySmallTalkAdapter
    {
        public IDialogControlPlugin Plugin;
        /// <summary>
        /// Keeps what the container hands over so a test can compare it by reference.
        /// </summary>
        public void FrameWorkInternals_ConnectAdapteeToPlugin(IDialogControlPlugin Plugin) { this.Plugin = Plugin; }
    }

    public class TabContainer : SmallTalkDialogContainerMinSizeBasedAdaption
    {
        /// <summary>
        /// ProcessTabKey is protected, and this subclass exposes it to the test; Forward true moves
        /// to the next control.
        /// </summary>
        public bool Tab(bool Forward) { return ProcessTabKey(Forward); }
    }

    public class ContainerTests
    {
        private static TestPlugin Aggregate(SmallTalkDialogContainerMinSizeBasedAdaption Container)
        {
            Container.AggregatePluginUserControl(typeof(TestPlugin).AssemblyQualifiedName);
            // Expects the plugin as the container's only child; the cast throws if aggregation put
            // nothing or something else there.
            return (TestPlugin)Container.Controls[0];
        }

        private static Form Show(Control Content)
        {
            Form Window = new Form();
            // With null content the form stands for a legacy window that holds no container.
            if (Content != null) Window.Controls.Add(Content);
            Window.Show();
            // Runs pending window messages so handlers tied to showing have finished before the
            // test asserts.
            Application.DoEvents();
            return Window;
        }

        [Fact]
        public void TypeLookup()
        {
            // An assembly-qualified name resolves even with the assembly argument "None". A bare
            // full name needs the assembly name. An unknown type yields null rather than an
            // exception.
            Assert.Equal(typeof(TestPlugin), ReflectionLoadUtils.LoadByAssemblyQualifiedNameOrFullName("None", typeof(TestPlugin).AssemblyQualifiedName));
            Assert.Equal(typeof(TestPlugin), ReflectionLoadUtils.LoadByAssemblyQualifiedNameOrFullName("ExEnUI.Tests", typeof(TestPlugin).FullName));
            Assert.Null(ReflectionLoadUtils.LoadByAssemblyQualifiedNameOrFullName("ExEnUI.Tests", "ExEnUI.Tests.Missing"));
        }

        [Fact]
        public void AggregateTakesPluginLimitsAndFillsContainer()
        {
            var Container = new SmallTalkDialogContainerMinSizeBasedAdaption();
            TestPlugin Plugin = Aggregate(Container);
            Assert.Single(Container.Controls);
            Assert.Equal(DockStyle.Fill, Plugin.Dock);
            Assert.Equal(Plugin.MinimumSize, Container.MinimumSize);
            Assert.Equal(Plugin.MaximumSize, Container.MaximumSize);
            Assert.Equal(Plugin.MinimumSize, Container.Size);
        }

        [Fact]
        public void AggregateRejectsBadTypes()
        {
            TextWriter Before = Console.Error;
            try
            {
                // Failure cases: an unknown name, a type that is not a UserControl, a UserControl
                // that is not a plugin, and a plugin with no default constructor.
                foreach (string Name in new[] { "ExEnUI.Tests.Missing", typeof(TestAdapter).AssemblyQualifiedName,
                    typeof(NotAPlugin).AssemblyQualifiedName, typeof(NoDefaultConstructorPlugin).AssemblyQualifiedName })
                {
                    // A fresh writer per name, so each assertion sees only that attempt's log.
                    var Log = new StringWriter();
                    Console.SetError(Log);
                    var Container = new SmallTalkDialogContainerMinSizeBasedAdaption();
                    Container.AggregatePluginUserControl(Name);
                    Assert.Empty(Container.Controls);
                    Assert.Contains("ERROR: ActiveX Framework Container - Exception on Aggregating UserControl: " + Name, Log.ToString());
                }
            }
            finally
            {
                // Restores standard error even when an assertion fails, since Console.Error is
                // shared by every test.
                Console.SetError(Before);
            }
        }

        [Fact]
        public void ConnectHandsPluginToAdapter()
        {
            var Container = new SmallTalkDialogContainerMinSizeBasedAdaption();
            TestPlugin Plugin = Aggregate(Container);
            var Adapter = new TestAdapter();
            Container.ConnectBusinessLogicProxy(Adapter);
            Assert.Same(Plugin, Adapter.Plugin);
        }

        [Fact]
        public void OkAndCancelReachHost()
        {
            var Sent = new List<string>();
            Action<INCAHelperFunctions, string> Host = (Function, Argument) => Sent.Add(Function + " " + Argument);
            INCAHelper.MessageToINCA += Host;
            try
            {
                TestPlugin Plugin = Aggregate(new SmallTalkDialogContainerMinSizeBasedAdaption());
                Plugin.ClickOk();
                Plugin.ClickCancel();
                // OK sends ON_ENDSMALLTALKDIALOG with argument True, and Cancel sends it with
                // False, in click order.
                Assert.Equal(new[] { "ON_ENDSMALLTALKDIALOG True", "ON_ENDSMALLTALKDIALOG False" }, Sent);
            }
            finally
            {
                // Unsubscribes so the static event does not call this list from later tests.
                INCAHelper.MessageToINCA -= Host;
            }
        }

        [Fact]
        public void ShowDisablesLegacyFormsAndHideTearsPluginDown()
        {
            var Sent = new List<string>();
            Action<INCAHelperFunctions, string> Host = (Function, Argument) => Sent.Add(Argument);
            var Container = new SmallTalkDialogContainerMinSizeBasedAdaption();
            using (Form Legacy = Show(null))
            using (Form Dialog = Show(Container))
            {
                // Only the form without a container is disabled once the container's form shows.
                Assert.False(Legacy.Enabled);
                Assert.True(Dialog.Enabled);
                TestPlugin Plugin = Aggregate(Container);

                // Hiding alone must close, dispose and remove the plugin and enable the legacy
                // form again.
                Container.Hide();
                Assert.True(Plugin.Closed);
                Assert.True(Plugin.IsDisposed);
                Assert.Empty(Container.Controls);
                Assert.True(Legacy.Enabled);

                INCAHelper.MessageToINCA += Host;
                // After teardown the plugin's OK no longer reaches the host, so the container must
                // have dropped its handlers.
                Plugin.ClickOk();
                INCAHelper.MessageToINCA -= Host;
                Assert.Empty(Sent);
            }
        }

        [Fact]
        public void TabMovesFocusIntoPlugin()
        {
            var Container = new TabContainer();
            using (Show(Container))
            {
                TestPlugin Plugin = Aggregate(Container);
                // ProcessTabKey is expected to return false, yet focus must land on the plugin's
                // first child, its TextBox.
                Assert.False(Container.Tab(true));
                Assert.True(Plugin.Controls[0].Focused);
            }
        }

        [Fact]
        public void SizeAdaptingContainerFollowsItsChild()
        {
            var Container = new SmallTalkDialogContainerSizeAdapting();
            using (Show(Container))
            {
                var Child = new Button { Size = new Size(300, 200) };
                Container.Controls.Add(Child);
                Application.DoEvents();
                // The container grows at least to its child's 300 by 200, and shrinks to
                // Size.Empty once the child is removed.
                Assert.True(Container.Width >= 300 && Container.Height >= 200);

                Container.Controls.Remove(Child);
                Application.DoEvents();
                Assert.Equal(Size.Empty, Container.Size);
            }
        }
    }
}
