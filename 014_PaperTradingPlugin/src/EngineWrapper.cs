/*
 * Creates the broker and the data source through reflection. It loads the engine assembly by file
 * path at run time, finds the static Create method on its factory type by parameter list, and
 * invokes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace PaperTrading.Plugin
{
    class EngineWrapper
    {
        private static MethodInfo getFactoryMethod(Type[] signature)
        {
            // The engine DLL is loaded from the host program's folder and not from this
            // plugin's own folder.
            var executable_path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var assm = Assembly.LoadFrom(executable_path + "\\PaperTradingEngine.dll");
            var factory_type = assm.GetType("PaperTrading.Engine.Factory");
            return factory_type.GetMethod("Create", signature);
        }

        public static IBroker CreateBroker(IDataFeedProvider Provider)
        {
            // Picks the Create overload that takes a single IDataFeedProvider, and passes the
            // given provider to it.
            var create = getFactoryMethod(new[] {typeof (IDataFeedProvider)});
            return (IBroker)create.Invoke(null, new object[]{Provider});
        }

        public static IDataSource CreateDataSource()
        {
            // An empty signature selects the parameterless Create overload.
            var create = getFactoryMethod(new Type[]{});
            return (IDataSource) create.Invoke(null, new object[] {});
        }
    }
}
