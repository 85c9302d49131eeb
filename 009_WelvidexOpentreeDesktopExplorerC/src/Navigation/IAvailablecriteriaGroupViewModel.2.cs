namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
}
