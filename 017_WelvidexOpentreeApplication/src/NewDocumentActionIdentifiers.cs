namespace Welvidex.Opentree.Application
{
}
