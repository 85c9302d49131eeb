/*
 * Exposes a single settable factory from SimpleTextCellValueInput to ISimpleTextCellValue, tagged
 * as a SingleInstanceNoScope aggregate service; its shape matches the other per-column services in
 * GridView.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.Common;
  using System;
  /// <summary>
  /// Defines the <see cref="IContextColumnViewModelAggregateService" />.
  /// </summary>
  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface IContextColumnViewModelAggregateService
  {
    Func<SimpleTextCellValueInput, ISimpleTextCellValue> CreateCellValue { get; set; }
  }
}
