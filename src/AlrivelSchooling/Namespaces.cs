// The app's shared namespaces that the components import; the components use none of their types.
namespace AlrivelSchooling.Dtos
{
}

namespace AlrivelSchooling.Interfaces
{
}
