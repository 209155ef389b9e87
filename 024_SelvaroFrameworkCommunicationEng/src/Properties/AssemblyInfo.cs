using System.Runtime.CompilerServices;

// The framework's tests reach the internal drivers and writers as the engine joins them.
[assembly: InternalsVisibleTo("Selvaro.Framework.Tests")]
