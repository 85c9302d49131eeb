/*
 * Gives the post unit of the document keywords update action the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface IUpdateDocumentKeywordsActionPostUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
