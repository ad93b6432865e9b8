// Part of the stand-in for the trading platform (the host; see Program.cs): the listeners it
// implements at run time for interfaces that only a plug-in's assembly can name.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Host
{
    /// <summary>
    /// The plug-ins hold some of the host's interfaces as embedded interop types, which no other
    /// assembly can name. The host implements those at run time: an object of the interface whose
    /// methods call the host object's methods of the same name and parameters.
    /// </summary>
    public static class Sinks
    {
        static readonly ModuleBuilder Module = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("HostSinks"), AssemblyBuilderAccess.Run).DefineDynamicModule("HostSinks");

        public static Type Find(string full_name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full_name)).First(t => t != null);
        }

        public static object Implement(string interface_name, object target)
        {
            var iface = Find(interface_name);
            lock (Module)
            {
                var type = Module.DefineType(iface.Name + "Sink" + Guid.NewGuid().ToString("N"), TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { iface });
                var field = type.DefineField("target", target.GetType(), FieldAttributes.Public);
                foreach (var method in iface.GetMethods())
                {
                    var parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
                    var impl = type.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        method.ReturnType, parameters);
                    var il = impl.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, field);
                    for (short i = 1; i <= parameters.Length; i++)
                        il.Emit(OpCodes.Ldarg, i);
                    il.Emit(OpCodes.Callvirt, target.GetType().GetMethod(method.Name, parameters));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(impl, method);
                }
                var sink = Activator.CreateInstance(type.CreateType());
                sink.GetType().GetField("target").SetValue(sink, target);
                return sink;
            }
        }
    }
}
