/*
 * Supplies the Visual Basic My application object for this service. It takes all of its behavior
 * from ConsoleApplicationBase, and the empty constructor adds nothing.
 */
namespace rateClickService.My
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.ApplicationServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Security.Principal;

    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyApplication : ConsoleApplicationBase
    {
        [DebuggerNonUserCode]
        public MyApplication()
        {
        }
    }
}
