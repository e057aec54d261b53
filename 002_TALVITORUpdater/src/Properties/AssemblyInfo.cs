using System.Runtime.CompilerServices;

// The tests set Properties.Settings for their run.
[assembly: InternalsVisibleTo("TALVITOR.Tests")]
