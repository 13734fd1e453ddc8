using Xunit;

namespace Tests.Nbtbase
{
    /// <summary>
    /// Tests that make WinForms controls join this collection: under Mono, libgdiplus font code
    /// can crash the test host when two threads measure text at once, so these run alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class WinFormsCollection
    {
        public const string Name = "WinForms";
    }
}
