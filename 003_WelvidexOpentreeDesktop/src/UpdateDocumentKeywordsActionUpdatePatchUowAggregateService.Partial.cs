/*
 * Gives the update-patch unit of the document keywords update action the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUpdateDocumentKeywordsActionUpdatePatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
