// Namespaces that only using lines name; they hold no type.
namespace be.cyladex.sifcommunication { }
namespace GUISOFT.Devices.DevicePageControl { }
