using System.Runtime.CompilerServices;

// The tests under tests/SprUploader reach the internal classes that run without WPF.
[assembly: InternalsVisibleTo("Cytetec.Tests")]
