// Stand-in for AutoCAD's part: loads the plug-in DLL given on the command line (NETLOAD), then
// runs each command typed at the "Command: " prompt until standard input ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace Start
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Assembly plugin = Assembly.LoadFrom(args[0]);
            // One instance a class, created at first use and kept, as AutoCAD keeps one per drawing.
            Dictionary<Type, object> instances = new Dictionary<Type, object>();
            string name;
            while (true)
            {
                Console.Write("Command: ");
                if ((name = Console.ReadLine()) == null)
                    break;
                name = name.Trim();
                MethodInfo command = plugin.GetTypes().SelectMany(type => type.GetMethods())
                    .FirstOrDefault(method => IsCommand(method, name));
                if (command == null)
                {
                    Console.WriteLine("Unknown command \"" + name + "\".");
                    continue;
                }
                try
                {
                    if (!instances.TryGetValue(command.DeclaringType, out object instance))
                        instances[command.DeclaringType] = instance = Activator.CreateInstance(command.DeclaringType);
                    command.Invoke(instance, null);
                }
                catch (Exception error)
                {
                    while (error.InnerException != null)
                        error = error.InnerException;
                    Console.WriteLine(error.Message);
                }
            }
            Console.WriteLine();
        }

        private static bool IsCommand(MethodInfo method, string name)
        {
            try
            {
                return method.GetCustomAttributes<CommandMethodAttribute>()
                    .Any(attribute => string.Equals(attribute.GlobalName, name, StringComparison.OrdinalIgnoreCase));
            }
            catch (FileNotFoundException)
            {
                // Under Mono a method whose signature names a WPF type can't be read: no command.
                return false;
            }
        }
    }
}
