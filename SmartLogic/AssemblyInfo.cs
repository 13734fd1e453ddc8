using System.Runtime.CompilerServices;

// The tests build configuration.gui with the internal Encryption class.
[assembly: InternalsVisibleTo("Tests")]
