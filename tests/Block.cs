using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LinFilterBlockExample;
using Vector.CANalyzer;
using Vector.CANalyzer.LIN;
using Vector.CANalyzer.LIN.FilterBlock;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LinFilterBlock.Tests
{
    /// <summary>
    /// A block as the host creates it: the stand-in host with the example's database, the proxy,
    /// and (when asked for) its window shown in a form.
    /// </summary>
    internal sealed class Block : IDisposable
    {
        public readonly HostApplication Host;
        public ApplicationProxy Proxy;
        public Form Window;

        public Block(bool showWindow = true, HostApplication host = null, ApplicationProxy proxy = null)
        {
            if (host == null)
            {
                host = new HostApplication();
                SampleDatabase.Create(host);
            }
            Host = host;
            Proxy = proxy ?? new ApplicationProxy(Host);
            Host.AddMeasurementClient(Proxy);
            if (showWindow)
            {
                Window = new Form { Width = 1000, Height = 600 };
                Proxy.Control.Dock = DockStyle.Fill;
                Window.Controls.Add(Proxy.Control);
                Window.Show();
                Application.DoEvents();
            }
        }

        public LINFilterBlockHook Hook
        {
            get { return (LINFilterBlockHook)Proxy.Hook; }
        }

        internal FilterBlockComponent Component
        {
            get { return Get<FilterBlockComponent>(Proxy, "mFilterBlockComponent"); }
        }

        internal FilterModel Model
        {
            get { return Component.Model; }
        }

        internal MainControl Main
        {
            get { return (MainControl)Proxy.Control; }
        }

        /// <summary>The configured events registered with the hook now.</summary>
        public IConfiguredEvent[] Registered
        {
            get { return Hook.ConfiguredEvents.ToArray(); }
        }

        /// <summary>Reads a private field, as the window's own code sees it.</summary>
        public static T Get<T>(object owner, string field)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        /// <summary>Calls a private method, as an event of the window would.</summary>
        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(owner, args);
        }

        /// <summary>The view of a grid among the owner's private controls.</summary>
        public static GridView GridViewOf(object owner, string grid)
        {
            return (GridView)Get<GridControl>(owner, grid).MainView;
        }

        /// <summary>Opens a toolbar drop-down as the user does and clicks its item with the given text.</summary>
        public void ClickMenu(string dropDown, string text)
        {
            ToolStripDropDownButton button = Get<ToolStripDropDownButton>(Main, dropDown);
            button.ShowDropDown();
            ToolStripItem item = button.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
            Assert.True(item.Enabled, text);
            button.HideDropDown();
            item.PerformClick();
            Application.DoEvents();
        }

        /// <summary>Hands the next form that opens (a dialog or message box) to the answer, from the modal loop.</summary>
        public static Timer OnNextForm(Action<Form> answer)
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>Does the action; the next form that it opens is handed to the answer.</summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            using (OnNextForm(answer))
                action();
        }

        public static void Press(Form form, string button)
        {
            form.Controls.OfType<Button>().Single(c => c.Text == button).PerformClick();
        }

        public void Dispose()
        {
            if (Window != null)
            {
                Window.Controls.Clear();
                Window.Dispose();
            }
            Host.RemoveMeasurementClient(Proxy);
            Proxy.Dispose();
        }
    }
}
