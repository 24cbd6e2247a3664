/*
 * Resolves a type by name, falling back to a lookup inside the named assembly.
 */
using System;
using System.Reflection;

namespace Dorsavel.INCA.ExperimentEnvironment.ExEnUI.Framework
{
    public static class ReflectionLoadUtils
    {
        public static Type LoadByAssemblyQualifiedNameOrFullName(string AssemblyName, string TypeName)
        {
            // Type.GetType finds assembly-qualified names, or full names in the calling assembly
            // or core library, and returns null otherwise.
            Type ret = Type.GetType(TypeName);

            if (ret == null)
            {
                Assembly SourceAssembly = Assembly.Load(AssemblyName);

                if (SourceAssembly == null)
                {
                    return null;
                }

                ret = SourceAssembly.GetType(TypeName);
            }

            return ret;
        }
    }
}
