using Newtonsoft.Json.Serialization;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Binds the type names that a fault response carries (<see cref="JsonSerializerConstants.Communication.Fault"/>)
    /// to the types of this process; Json.NET's default binder does the binding.
    /// </summary>
    public class WebApiFaultSerializationBinder : DefaultSerializationBinder
    {
    }
}
