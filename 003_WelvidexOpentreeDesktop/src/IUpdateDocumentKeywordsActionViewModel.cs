/*
 * Action view model for updating a document's keywords, exposing the keywords view model it works
 * with.
 */
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    public interface IUpdateDocumentKeywordsActionViewModel : IActionViewModel
    {
        IKeywordsViewModel Keywords { get; }
    }
}
