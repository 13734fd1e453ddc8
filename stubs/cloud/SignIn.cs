// Stands in for a JSON body of the cloud service, as the program's models
// (009_becyladexprosoft/src/Classes/cloud/Models) read and write it, in camel case.
namespace Cloud
{
    public sealed class SignIn
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
