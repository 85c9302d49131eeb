/*
 * Exposes one settable factory turning a DateCellValueInput into an IDateCellValue; the attribute
 * marks it a SingleInstanceNoScope aggregate service.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.Common;
  using System;
  using System.Windows;

  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface ICheckedOutDateColumnViewModelAggregateService
  {
    Func<DateCellValueInput, IDateCellValue> CreateCellValue { get; set; }
  }
}
