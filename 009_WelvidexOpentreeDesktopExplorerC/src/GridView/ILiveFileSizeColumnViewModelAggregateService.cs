/*
 * Holds one settable factory that builds an IFilesizeCellValue from a FilesizeCellValueInput; the
 * attribute tags it as a SingleInstanceNoScope aggregate service.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
  using Autofac.Extras.Bootstrap;
  using Welvidex.Opentree.Desktop.Common;
  using System;
  using System.Windows;

  [IocAggregateService(AggregateServiceInstanceScope.SingleInstanceNoScope)]
  internal interface ILiveFileSizeColumnViewModelAggregateService
  {
    Func<FilesizeCellValueInput, IFilesizeCellValue> CreateCellValue { get; set; }
  }
}
