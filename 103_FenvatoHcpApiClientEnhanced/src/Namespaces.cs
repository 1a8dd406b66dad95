// The model files import these namespaces (the generated API client's Client, Http and Model
// parts, and Fenvato.Core.Domain.Distribution). No file of the product uses a type from any of
// them: the calls go through RestSharp and the Models namespace. They are declared here, empty, so
// that those imports resolve; nothing is emitted for an empty namespace.
namespace Fenvato.Hcp.ApiClientEnhanced.Client
{
}

namespace Fenvato.Hcp.ApiClientEnhanced.Http
{
}

namespace Fenvato.Hcp.ApiClientEnhanced.Model
{
}

namespace Fenvato.Core.Domain.Distribution
{
}
