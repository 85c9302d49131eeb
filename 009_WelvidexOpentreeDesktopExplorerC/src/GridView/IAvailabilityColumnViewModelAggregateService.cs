/*
 * Holds one settable factory that builds an IAvailabilityCellValue from an
 * AvailabilityCellValueInput, tagged as a SingleInstanceNoScope aggregate service.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.Common;
  using System;
  using System.Windows;

  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface IAvailabilityColumnViewModelAggregateService
  {
    Func<AvailabilityCellValueInput, IAvailabilityCellValue> CreateAvailabilityCellValue { get; set; }
  }
}
