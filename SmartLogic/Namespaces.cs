// Namespaces that only using lines name; they hold no type.
namespace be.cyladex.nbtbase.database { }
