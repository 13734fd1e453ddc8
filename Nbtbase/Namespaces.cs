// Namespaces that only using lines name; they hold no type.
namespace CZcomp { }
namespace be.cyladex.nbtbase.helper { }
namespace be.cyladex.nbtbase.nbt { }
