/*
 * Gives the get unit of the document keywords update action the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUpdateDocumentKeywordsActionGetUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
