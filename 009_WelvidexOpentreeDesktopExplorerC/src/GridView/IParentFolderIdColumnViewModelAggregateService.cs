/*
 * Carries one settable factory that makes an ISimpleTextCellValue out of a
 * SimpleTextCellValueInput, tagged as a SingleInstanceNoScope aggregate service.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.Common;
  using System;
  using System.Windows;

  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface IParentFolderIdColumnViewModelAggregateService
  {
    Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
  }
}
