using System.Reflection;
using System.Runtime.Versioning;

using BrasaTec.CommonSup;

[assembly: AssemblyTitle("Free Medical Software - Common UI Library and Forms")]
[assembly: AssemblyDescription("BrasaTec.CommonUI.dll")]
[assembly: AssemblyCopyright("(c) 1987-2025 Example Software Co. - All rights reserved.")]
[assembly: AssemblyTrademark("ExampleMark® is a registered mark of Example Software Co.")]

[assembly: AssemblyVersionCommon(4 , 0 , 0 )]
