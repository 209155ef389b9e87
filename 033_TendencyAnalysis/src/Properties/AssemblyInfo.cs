using System.Runtime.CompilerServices;

// The tests call the engine's rules (Controller's internal helpers) directly.
[assembly: InternalsVisibleTo("TendencyAnalysis.Tests")]
