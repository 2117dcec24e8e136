// Stand-in for JudgeInfoLib.dll: 013's App.Application_Startup checks that this file lies beside
// the exe and nothing calls into it, so the assembly holds no types.
using System.Reflection;

[assembly: AssemblyTitle("JudgeInfoLib")]
