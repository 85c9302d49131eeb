/*
 * Gives the add-patch unit of the document keywords update action the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUpdateDocumentKeywordsActionAddPatchUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
