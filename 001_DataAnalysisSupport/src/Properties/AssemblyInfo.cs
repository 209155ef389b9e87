using System.Runtime.CompilerServices;

// The tests reach Program's start-up option checks, which are internal.
[assembly: InternalsVisibleTo("DataAnalysisSupport.Tests")]
