using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Cytetec.Tests")]
