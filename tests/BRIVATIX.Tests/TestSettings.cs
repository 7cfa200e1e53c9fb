using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in statics (Global, Config, the working directory): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace BRIVATIX.Tests
{
    static class FirstWindowThread
    {
        // Mono's Application.Exit, which the program calls on its closing and failed-start paths, posts its quit to the
        // thread that first used the window system, and the next dialog or message box shown on that thread (whichever
        // test runs there) closes at once. That thread is this one, made before any test, and it runs none.
        [ModuleInitializer]
        internal static void Make()
        {
            var thread = new Thread(() => { IntPtr handle = new Control().Handle; });
            thread.Start();
            thread.Join();
        }
    }
}
