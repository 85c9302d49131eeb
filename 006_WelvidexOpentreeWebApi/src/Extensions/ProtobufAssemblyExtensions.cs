using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Welvidex.Opentree.WebApi.Extensions
{
    /// <summary>
    /// ProtobufAssemblyExtensions
    /// </summary>
    public static class ProtobufAssemblyExtensions
    {
        /// <summary>
        /// Extension method to pre-compile protobuf-net types.
        /// </summary>
        /// <param name="targetAssembly">The target assembly.</param>
        public static void PreCompileProtoBufTypes(this Assembly targetAssembly)
        {
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly cannot be
            // loaded, so one bad type stops all registration.
            var assemblyTypes = targetAssembly.GetTypes();

            foreach (var type in assemblyTypes.Where(t => t.GetCustomAttributes<ProtoContractAttribute>(false).Any()))
            {
                // Open generic types cannot be added to the model, so only closed, non-generic
                // contracts are registered.
                if (type.IsGenericType == false)
                {
                    // ReSharper disable once UnusedVariable
                    var metaType = RuntimeTypeModel.Default.Add(type, true);
                }
            }

            // Compile once, after every contract is in the default model.
            RuntimeTypeModel.Default.CompileInPlace();
        }
    }
}
