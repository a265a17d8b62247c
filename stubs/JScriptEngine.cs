// Stand-in for Microsoft.ClearScript.Windows.JScriptEngine: the Windows JScript host is not to be had here,
// so this class keeps its name and the four members Game.RunScript calls, and hands the script on to Jint.
using System;
using Jint;
using Jint.Runtime.Interop;

namespace Microsoft.ClearScript.Windows
{
    public class JScriptEngine : IDisposable
    {
        private readonly Engine engine = new Engine();

        public void AddHostType(string itemName, Type type)
        {
            engine.SetValue(itemName, TypeReference.CreateTypeReference(engine, type));
        }
        public void AddHostObject(string itemName, object target)
        {
            engine.SetValue(itemName, target);
        }
        public void Execute(string code)
        {
            engine.Execute(code);
        }
        public void Dispose()
        {
            engine.Dispose();
        }
    }
}
