// Namespaces that the files name in usings only; no type of theirs is used.
namespace ValteMex.JobEngine.Contract
{
}

namespace ValteMex.Orion.NPM.Web.Common
{
}
