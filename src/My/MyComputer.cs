/*
 * Exposes the Visual Basic Computer helpers, such as clock, file system and registry, through the
 * My namespace. The empty constructor relies entirely on the Computer base class.
 */
namespace rateClickService.My
{
    using Microsoft.VisualBasic.Devices;
    using Microsoft.VisualBasic.MyServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Security.Principal;

    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyComputer : Computer
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerHidden]
        public MyComputer()
        {
        }
    }
}
