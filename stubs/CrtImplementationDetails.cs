// Stand-in for the C++/CLI start-up support classes that MSVC links into a mixed-mode module
// (msvcmrt's <CrtImplementationDetails>): only the members the module calls.
namespace CrtImplementationDetails
{
    // Holds the rooted message of the stage being started (see InitializeLanguageSupport).
    internal struct LanguageSupport
    {
        internal int _messageHandle;
    }

    internal class ModuleLoadException : System.Exception
    {
        internal ModuleLoadException(string message) : base(message) { }

        internal ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal System.Exception NestedException;

        internal ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }

    // Runs the registered handlers, last first, once, when the domain unloads or the process exits.
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly System.Collections.Generic.List<System.EventHandler> handlers = new System.Collections.Generic.List<System.EventHandler>();

        private ModuleUninitializer()
        {
            System.AppDomain.CurrentDomain.DomainUnload += Uninitialize;
            System.AppDomain.CurrentDomain.ProcessExit += Uninitialize;
        }

        internal void AddHandler(System.EventHandler handler)
        {
            lock (handlers)
            {
                handlers.Add(handler);
            }
        }

        private void Uninitialize(object source, System.EventArgs arguments)
        {
            System.EventHandler[] pending;
            lock (handlers)
            {
                pending = handlers.ToArray();
                handlers.Clear();
            }
            for (int i = pending.Length - 1; i >= 0; i--)
            {
                pending[i](source, arguments);
            }
        }
    }

    internal static class Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Completed
        }
    }
}
