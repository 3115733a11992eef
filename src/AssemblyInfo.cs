using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyDescription("Standalone version of the Visio's Open Stencil dialog")]
[assembly: AssemblyProduct("Visio Startup Utilities")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

#if DEBUG
[assembly: AssemblyConfiguration("")]
#else
[assembly: AssemblyConfiguration("")]
#endif
