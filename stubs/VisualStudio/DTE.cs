// A plain stand-in for Visual Studio 2005's automation object (ProgID VisualStudio.DTE.8.0), not Visual
// Studio. It answers, by name, only the members that VS2005ToolboxConfigure calls, and keeps the toolbox
// in toolbox.txt beside this DLL: a line a tab, its name, then a tab character before each item's path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;

namespace VisualStudio
{
    /// <summary>
    /// What CreateObject("VisualStudio.DTE.8.0") creates: through StandInAttribute, a StandIn.
    /// </summary>
    [ProgId("VisualStudio.DTE.8.0"), StandIn]
    public class DTE : ContextBoundObject
    {
    }

    public class StandInAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            return (MarshalByRefObject)new StandIn(serverType, null).GetTransparentProxy();
        }
    }

    /// <summary>
    /// The DTE and every object reached from it, answered by member name; tab names the tab it stands for.
    /// </summary>
    public class StandIn : RealProxy, IRemotingTypeInfo
    {
        public static readonly string ToolboxFile =
            Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "toolbox.txt");
        private string tab;

        public StandIn(Type type, string tab)
            : base(type)
        {
            this.tab = tab;
        }

        public string TypeName
        {
            get { return GetProxiedType().FullName; }
            set { }
        }

        public bool CanCastTo(Type type, object o)
        {
            return true;
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            if (call is IConstructionCallMessage)
            {
                return EnterpriseServicesHelper.CreateConstructionReturnMessage(
                    (IConstructionCallMessage)call, (MarshalByRefObject)GetTransparentProxy());
            }
            return new ReturnMessage(Answer(call.MethodName, call.Args), null, 0, null, call);
        }

        private object Answer(string name, object[] args)
        {
            List<string> tabs = new List<string>(File.Exists(ToolboxFile) ? File.ReadAllLines(ToolboxFile) : new string[0]);
            int index = tabs.FindIndex(delegate(string line) { return line.Split('\t')[0] == tab; });
            switch (name)
            {
                case "get_MainWindow":
                case "get_Windows":
                case "Item":
                case "get_Object":
                case "get_ToolBoxTabs":
                case "get_ToolBoxItems":
                    return Proxy(tab);
                // These cases only return null, unlike Visual Studio, where setting
                // MainWindow.Visible shows the main window, Activate makes the tab the active one
                // and Quit closes the IDE.
                case "set_Visible":
                case "Activate":
                case "Quit":
                    return null;
                case "get_Name":
                    return tab;
                case "GetEnumerator":
                    return tabs.ConvertAll<object>(delegate(string line) { return Proxy(line.Split('\t')[0]); }).GetEnumerator();
                case "Add":
                    if (args.Length == 1)
                    {
                        tabs.Add((string)args[0]);
                    }
                    else if (File.Exists((string)args[1]))
                    {
                        // Only the assembly path is kept. The item name in args[0] and the format
                        // in args[2] are ignored, unlike Visual Studio, which names the item and
                        // reads its data according to that format.
                        tabs[index] += "\t" + args[1];
                    }
                    else
                    {
                        throw new FileNotFoundException("No such assembly", (string)args[1]);
                    }
                    break;
                case "Delete":
                    tabs.RemoveAt(index);
                    break;
                default:
                    throw new NotSupportedException(name);
            }
            File.WriteAllLines(ToolboxFile, tabs.ToArray());
            return args.Length == 1 ? Proxy((string)args[0]) : null;
        }

        private static object Proxy(string tab)
        {
            return new StandIn(typeof(MarshalByRefObject), tab).GetTransparentProxy();
        }
    }
}
