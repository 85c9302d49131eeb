namespace Welvidex.Opentree.Desktop.Common.Util
{
    public delegate void GenericEventHandler<TObjectType>(object sender, GenericEventArgs<TObjectType> e);
}
